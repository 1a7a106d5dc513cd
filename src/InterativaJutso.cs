/*
 * Checks that numbered buttons are pressed in order 1 to 6 and fails the quiz on any wrong press.
 * After the sixth correct press it records a first-win success event and reports success a second
 * later. Each correct press also sets a flag that lets passaFrame swap scenes once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class InterativaJutso : MonoBehaviour
{
    private bool itsOk;

    public GameObject[] cenasToHide;

    private int contadorDeOrdem = 1;

    public void contaEconfere(int numeroBotao)
    {
        if (numeroBotao == contadorDeOrdem) //impede de passar pra frente se clicar errado
        {
            contadorDeOrdem++;
            itsOk = true; //permite que o usuario passe de cena

            Debug.Log("Heureca");
            if (numeroBotao == 6)
            {
                // A PlayerPrefs flag keyed by this object's name keeps the success event to the
                // first win on this device.
                if (PlayerPrefs.GetInt(gameObject.name, 0) < 1)
                {
                    IDictionary<string, object> eventData = new Dictionary<string, object>();
                    eventData.Add("Fails to go", GameQuizManager.instance.failNumber);
                    Analytics.CustomEvent(gameObject.name + " success", eventData);
                    PlayerPrefs.SetInt(gameObject.name, 1);
                }
                
                StartCoroutine(EsperaESucesso());
            }
        }
        else //Se aperta errado
        {
            IDictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Option Selected", numeroBotao);
            eventData.Add("Right Option", contadorDeOrdem);
            eventData.Add("Fail number", GameQuizManager.instance.failNumber + 1);
            Analytics.CustomEvent(gameObject.name + " Fail", eventData);

            GameQuizManager.instance.GoFail();
    }

    }


    /// <summary>
    /// Does nothing unless a correct press came since the last swap; clearing the flag means each
    /// correct press allows one scene change.
    /// </summary>
    public void passaFrame(GameObject cenaProxima)
    {
        if (itsOk)
        {
            foreach (GameObject cenaEsconder in cenasToHide)
            {
                cenaEsconder.SetActive(false);
            }

            cenaProxima.SetActive(true);

            itsOk = false;
        }
    }
        IEnumerator EsperaESucesso()
        {
            Debug.Log("Before Waiting 1 seconds");
            yield return new WaitForSeconds(1);
            GameQuizManager.instance.GoSuccess();
            Debug.Log("After Waiting 1 Seconds");
    }
}
