/*
 * Shows a random sequence of numbers to memorize, spreads them with random decoys over shuffled
 * buttons, and checks presses against the sequence one by one. Start builds both the sequence and
 * the button labels. Each button's listener reads its own label back and passes that number to
 * VerifyOrder, which advances, completes with success, or reports failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class InterativaMemorize : MonoBehaviour
{
    [Header("Referências de objetos")]
    [SerializeField]
    private Text previewText;
    [SerializeField]
    private Button[] botoesOpcoes;
    [SerializeField]
    private Text selectedOptionsText;

    [Header("Configurações de valores")]
    [SerializeField]
    private int numValores;
    [SerializeField]
    private int valorMaximo;
    [SerializeField]
    private int valorMinimo;

    private int[] valores;

    private int matchCount;
    void Start()
    {
        // Each value needs its own button, so with 5 values and 4 buttons only 4 values are used.
        if (numValores > botoesOpcoes.Length)
        {
            Debug.LogWarning("Quantidade insuficiente de botões pra quantidade de valores, reduzindo a quantidade de valores para " + botoesOpcoes.Length);
            numValores = botoesOpcoes.Length;
        }

        valores = new int[numValores];

        int[] opcoes = new int[botoesOpcoes.Length];

        previewText.text = string.Empty;
        selectedOptionsText.text = string.Empty;

        for(int i = 0;i < valores.Length;i++)
        {
            // Integer Random.Range excludes the upper bound, hence the +1: with min 1 and max 9,
            // values fall in 1..9.
            valores[i] = Random.Range(valorMinimo, valorMaximo+1);
            if(i == 0)
            {
                previewText.text += valores[i];
            }
            else
            {
                previewText.text += "   " + valores[i];
            }
            opcoes[i] = valores[i];
        }

        // Decoys use the same range, so a decoy may repeat a sequence value and that number then
        // appears on more than one button.
        for(int i = valores.Length;i < botoesOpcoes.Length;i++)
        {
            opcoes[i] = Random.Range(valorMinimo, valorMaximo+1); //os botoesOpcoes que n tao sendo usados pra valores recebem numero aleatorio
        }

        opcoes = Shuffle(opcoes); //embaralha o array

        for(int i = 0;i < opcoes.Length;i++)
        {
            botoesOpcoes[i].GetComponentInChildren<Text>().text = opcoes[i].ToString();
            // A copy per iteration is needed because a lambda capturing the for-loop variable
            // would see its final value when clicked.
            int a = i;
            botoesOpcoes[i].onClick.AddListener(delegate{VerifyOrder(int.Parse(botoesOpcoes[a].GetComponentInChildren<Text>().text));});
        }
    }

    public void VerifyOrder(int value)
    {
        // Comparison is by value, not by button, so any button showing the expected number counts;
        // for sequence 4 7 4, either button showing 4 satisfies the first and third steps.
        if(valores[matchCount] == value)
        {
            if(matchCount == 0)
            {
                selectedOptionsText.text = string.Empty + valores[matchCount];
            }
            else
            {
                selectedOptionsText.text += "   " + valores[matchCount];
            }
            
            matchCount ++;
            if(matchCount >= valores.Length)
            {
                if (PlayerPrefs.GetInt(gameObject.name, 0) < 1)
                {
                    IDictionary<string, object> eventData = new Dictionary<string, object>();
                    eventData.Add("Fails to go", GameQuizManager.instance.failNumber);
                    Analytics.CustomEvent(gameObject.name + " success", eventData);
                    PlayerPrefs.SetInt(gameObject.name, 1);
                }

                GameQuizManager.instance.GoSuccess();
            }
            
        }
        else
        {
            IDictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Option Selected", value);
            // matchCount is zero-based, so the +1 reports the position counting from one.
            eventData.Add("Value Order", matchCount + 1);
            eventData.Add("Right Option", valores[matchCount]);
            eventData.Add("Fail number", GameQuizManager.instance.failNumber + 1);
            Analytics.CustomEvent(gameObject.name + " Fail", eventData);

            GameQuizManager.instance.GoFail();
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private int[] Shuffle(int[] array)
    {
        int auxiliar;
        int randomizador;

        for (int i = 0; i < array.Length; i++)
        {
            // Swaps each slot with a random slot of the whole array, in place; the returned array
            // is the one passed in.
            randomizador = Random.Range(0, array.Length);
            auxiliar = array[i];
            array[i] = array[randomizador];
            array[randomizador] = auxiliar;
        }
        return array;
    }
}
