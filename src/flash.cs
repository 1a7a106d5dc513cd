/*
 * A tapping challenge: 25 calls to confereOrdem within seven seconds of Start trigger the goFlash
 * animation, hide the object and win eight seconds later. The counter is static and Start does not
 * reset it. Only vitoria and a perdeufeio that times out set it back to zero. The grandparent's
 * name keys the analytics events and the win flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;


public class flash : MonoBehaviour
{

    // Use this for initialization
    private static int contador = 0;
    private Animator meuAnimator;
    public GameObject animacao;
    /// <summary>
    /// perdeu starts true, so Start always schedules the timeout. The win sets it to false, but
    /// perdeufeio checks the count instead.
    /// </summary>
    bool perdeu = true;

    public flash()
    { }

    void Start()
    {
        meuAnimator = animacao.GetComponent<Animator>();

        if (perdeu)
        {
            Invoke("perdeufeio", 7.0f);
        }
    }

    public void confereOrdem()
    {
        contador = contador + 1;
        Debug.Log(contador);
        Debug.Log(perdeu);

        // The test is exact equality, so taps after the 25th do nothing more and the win is
        // scheduled once.
        if (contador == 25)
        {
            meuAnimator.SetTrigger("goFlash");
            Invoke("vitoria", 8.0f);
            perdeu = false;
            Debug.Log(perdeu);
            // Deactivating the object hides it; its pending Invoke calls still run, so vitoria
            // comes and perdeufeio finds 25 taps.
            gameObject.SetActive(false);
        }



    }

    void vitoria()
    {
		if (PlayerPrefs.GetInt(transform.parent.parent.name, 0) < 1)
		{
			IDictionary<string, object> custom = new Dictionary<string, object>();
			custom.Add("Fails to go", GameQuizManager.instance.failNumber);

			Analytics.CustomEvent(transform.parent.parent.name + " success", custom);

			PlayerPrefs.SetInt(transform.parent.parent.name, 1);
		}
		GameQuizManager.instance.GoSuccess();
		contador = 0;
    }

    void perdeufeio()
    {
        // For example, 24 taps at the seven-second mark give a fail. With 25 taps this is skipped
        // and vitoria finishes the round.
        if (contador < 25)
        {
            IDictionary<string, object> custom = new Dictionary<string, object>();
            custom.Add("Click count", contador);
            custom.Add("Fail number",GameQuizManager.instance.failNumber + 1);

            Analytics.CustomEvent(transform.parent.parent.name + " Fail", custom);
            GameQuizManager.instance.GoFail();
            contador = 0;
        }
    }

}
