/*
 * Steps a highlight rectangle down through five options that must be chosen in order 1 to 5. The
 * fifth choice reports success, and any out-of-order choice reports failure, each with an
 * analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class InterativaRelacione : MonoBehaviour
{
    public GameObject retangulo;
    private int contadorDeRelacione = 1;
    private int novoY = 154;

    public void ReceiveName(int buttonOrder)
    {
        if (buttonOrder == contadorDeRelacione && contadorDeRelacione < 5)
        {
            // Each correct choice moves the rectangle 81 units down in the parent's space: novoY
            // goes 73, -8, -89, -170 after choices 1 to 4.
            novoY -= 81;
            contadorDeRelacione += 1;
            // TransformPoint turns the parent-local point into the world position that
            // transform.position expects.
            retangulo.transform.position = retangulo.transform.parent.TransformPoint(-81, novoY, 0);
        }
        else if (buttonOrder == 5 && contadorDeRelacione == 5)
        {
            if (PlayerPrefs.GetInt(gameObject.name, 0) < 1)
            {
                IDictionary<string, object> eventData = new Dictionary<string, object>();
                eventData.Add("Fails to go", GameQuizManager.instance.failNumber);
                Analytics.CustomEvent(gameObject.name + " success", eventData);
                PlayerPrefs.SetInt(gameObject.name, 1);
            }

            GameQuizManager.instance.GoSuccess();
            novoY = 0;
        }
        else
        {
            IDictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Option Selected", buttonOrder);
            eventData.Add("Right option", contadorDeRelacione);
            eventData.Add("Fail number", GameQuizManager.instance.failNumber + 1);
            Analytics.CustomEvent(gameObject.name + " Fail", eventData);

            GameQuizManager.instance.GoFail();
            novoY = 0;
        }
    }
}
