using UnityEngine;

public class gokucell : MonoBehaviour
{

    // Use this for initialization
    private static int contador = 0;
    private Animator meuAnimator;
    public GameObject animacao;
    bool ganhou;
    public gokucell()
    {}

    void Start()
    {
        contador = 0;
        meuAnimator = animacao.GetComponent<Animator>();

        // ganhou is false at Start, so the 7-second timeout is always scheduled.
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
        // Only exactly 25 triggers the win; taps after that raise the count past 25 without
        // repeating it.
        if (contador == 25)
        {
            meuAnimator.SetTrigger("ganhou");
            Invoke("vitoria", 1.5f);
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
        // Resets the shared counter on a loss too, so a later attempt starts from zero.
        if (contador < 25)
        {
            meuAnimator.SetTrigger("perdeu");
            Invoke("cell", 1.5f);
            contador = 0;
        }
    }

    void cell()
    {
        GameQuizManager.instance.GoFail();
    }
}
