/*
 * Works like an ordered choice among four options, without analytics. Choices 1 to 3 move the
 * rectangle down 81 units each, choice 4 in turn succeeds, and anything else fails.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class InterativaRelacionediferente : MonoBehaviour
{
    public GameObject retangulo;
    private int contadorDeRelacione = 1;
    private int novoY = 73;

    public void ReceiveName(int buttonOrder)
    {
        if (buttonOrder == contadorDeRelacione && contadorDeRelacione < 4)
        {
            // novoY goes from 73 to -8, -89, then -170.
            novoY -= 81;
            contadorDeRelacione += 1;
            retangulo.transform.position = retangulo.transform.parent.TransformPoint(-81, novoY, 0);
        }
        else if (buttonOrder == 4 && contadorDeRelacione == 4)
        {
            GameQuizManager.instance.GoSuccess();
            novoY = 0;
        }
        else
        {
            GameQuizManager.instance.GoFail();
            novoY = 0;
        }
    }
}
