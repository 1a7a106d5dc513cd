/*
 * A tapping challenge: Start zeroes the shared static counter and schedules a check after seven
 * seconds. The 25th confereOrdem call plays the ssj animation and wins three seconds later. If
 * fewer than 25 taps are counted at the check, the normal animation is triggered and a fail is
 * reported at once.
 */
using UnityEngine;

public class gokusasj : MonoBehaviour
{

    // Use this for initialization
    private static int contador = 0;
    private Animator meuAnimator;
    public GameObject animacao;
    bool ganhou;
    public gokusasj()
    { }

    void Start()
    {
        contador = 0;
        meuAnimator = animacao.GetComponent<Animator>();

        if (ganhou == false)
        {
            Invoke("perdeufeio", 7.0f);
        }
    }

    public void confereOrdem(int vai)
    {



        contador = contador + 1;
        Debug.Log(contador);
        Debug.Log(ganhou);
        // Only the 25th tap has an effect; later taps just raise the count.
        if (contador == 25)
        {
            meuAnimator.SetTrigger("ssj");
            Invoke("vitoria", 3.0f);
            ganhou = true;
            Debug.Log(ganhou);

        }

    }

    void vitoria()
    {
        GameQuizManager.instance.GoSuccess();
    }

    void perdeufeio()
    {
        if (contador < 25)
        {
            meuAnimator.SetTrigger("normal");
            GameQuizManager.instance.GoFail();
        }
    }
}
