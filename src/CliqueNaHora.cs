/*
 * Shows a random sprite and a random caption that change on their own timers. The round is won by
 * clicking while the sprite index equals the caption index. Start and Update pick each new index
 * with a loop that rerolls until the value differs from the current one. The caption comes from
 * the English or the Portuguese array, depending on the current Lean Localization language. Clicou
 * stops both cycles and, 0.4 seconds later, calls Success or Fail, which log an analytics event
 * and report to GameQuizManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Lean.Localization;
using UnityEngine.Analytics;

public class CliqueNaHora : MonoBehaviour
{
    [Header("Referências de objetos")]
    [SerializeField] private Image imageObject;
    [SerializeField] private Text textObject;

    [Header("Referências de arquivos")]
    [SerializeField] private Sprite[] sprites;
    /// <summary>
    /// Both caption arrays are read with the same textIndex, and Clicou counts a match when that
    /// index equals spriteIndex. Entry i here therefore pairs with sprites[i].
    /// </summary>
    [SerializeField] private string[] textosPt;
    [SerializeField] private string[] textosEn;

    [Header("Configurações de valores")]
    [SerializeField] private float tempoEntreTrocaSprite;
    [SerializeField] private float tempoEntreTrocaTexto;

    private int spriteIndex;
    private int textIndex;

    private float timerSprite;
    private float timerText;
    
    private bool matched;


    private void Start()
    {
        int temp = spriteIndex;
        // Needs at least two sprites. The loop repeats until the pick differs from the current
        // index, which starts at 0, so sprite 0 is never the first one shown.
        while(spriteIndex == temp)
        {
            spriteIndex = Random.Range(0, sprites.Length);
        }
        imageObject.sprite = sprites[spriteIndex];
        temp = textIndex;
        while (textIndex == temp)
        {
            // The range comes from textosEn only, so textosPt needs at least as many entries.
            textIndex = Random.Range(0, textosEn.Length);
        }
        if (LeanLocalization.CurrentLanguage == "English")
        {
            textObject.text = textosEn[textIndex];
        }
        else
        {
            textObject.text = textosPt[textIndex];
        }
    }


    private void Update()
    {
        if (!matched)
        {
            timerSprite += Time.deltaTime;
            timerText += Time.deltaTime;

            // The timer is set back to zero rather than having the interval subtracted, so time by
            // which a frame overshoots is not carried into the next interval.
            if(timerSprite >= tempoEntreTrocaSprite)
            {
                int temp = spriteIndex;
                while (spriteIndex == temp)
                {
                    spriteIndex = Random.Range(0, sprites.Length);
                }
                imageObject.sprite = sprites[spriteIndex];
                timerSprite = 0;
            }

            if(timerText >= tempoEntreTrocaTexto)
            {
                int temp = textIndex;
                while (textIndex == temp)
                {
                    textIndex = Random.Range(0, textosEn.Length);
                }
                if (LeanLocalization.CurrentLanguage == "English")
                {
                    textObject.text = textosEn[textIndex];
                }
                else
                {
                    textObject.text = textosPt[textIndex];
                }
                timerText = 0;
            }
        }
    }

    public void Clicou()
    {
        matched = true;

        // For example, sprite 2 with caption 2 gives Success, and sprite 2 with caption 3 gives
        // Fail.
        if(spriteIndex == textIndex)
        {
            Invoke("Success", 0.4f);
        }
        else
        {
            Invoke("Fail", 0.4f);
        }
    }

    void Success(){
		// This PlayerPrefs key, named after the object, means the success event is sent only for
		// the first win of this question on the device.
		if (PlayerPrefs.GetInt(gameObject.name, 0) < 1)
		{
			IDictionary<string, object> custom = new Dictionary<string, object>();
			custom.Add("Fails to go", GameQuizManager.instance.failNumber);

			Analytics.CustomEvent(gameObject.name + " success", custom);

			PlayerPrefs.SetInt(gameObject.name, 1);
		}
		GameQuizManager.instance.GoSuccess();
	}
    
    void Fail()
    {
        IDictionary<string, object> custom = new Dictionary<string, object>();
        custom.Add("Sprite Index", spriteIndex);
        custom.Add("Text Index", textIndex);
        // The reported fail number is one ahead because GoFail increments failNumber only after
        // this event is sent.
        custom.Add("Fail number",GameQuizManager.instance.failNumber + 1);

        Analytics.CustomEvent(gameObject.name + " Fail", custom);


        GameQuizManager.instance.GoFail();
    }
}
