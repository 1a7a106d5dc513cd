using UnityEngine;


public class Arqueiro : MonoBehaviour
{

    // Use this for initialization
    private static int contador = 0;
    private Animator meuAnimator;
    public GameObject animacao;
    bool ganhou;
    public Arqueiro()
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

    /// <summary>
    /// Counts taps in the shared static counter, which Start sets back to zero for each round.
    /// </summary>
    public void confereOrdem(int vai)
    {
        contador = contador + 1;
        Debug.Log(contador);
        Debug.Log(ganhou);

        if (contador == 25)
        {
            meuAnimator.SetTrigger("goFlash");
            // The eight-second delay lets the goFlash animation finish before moving on.
            Invoke("vitoria", 8.0f);
            ganhou = true;
            Debug.Log(ganhou);
        }



    }

    void vitoria()
    {
        GameQuizManager.instance.GoSuccess();
    }

    /// <summary>
    /// Fails only if 25 taps were not reached within the 7 seconds from Start.
    /// </summary>
    void perdeufeio()
    {
        if (contador < 25)
        {
            GameQuizManager.instance.GoFail();
        }
    }
}
