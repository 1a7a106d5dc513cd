using UnityEngine;

/// <summary>
/// Timed puzzle: a loss is scheduled at 6 seconds, and the first tap cancels it and schedules a win
/// 3 seconds later.
/// </summary>
public class Kriptosuperman : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        contagem = 0;
        Invoke("tempoderrota", 6f);
        Invoke("morreu", 5.5f);
    }

    /// <summary>
    /// Static; Start sets it back to zero, so each round's first tap schedules the win.
    /// </summary>
    private static int contagem = 0;

    public void confereOrdem(int ordem)
    {
        contagem += 1;
        
        if(contagem == 1)
        {
            CancelInvoke("tempoderrota");
            Invoke("tempovitoria", 3f);
        }
    }

    private void tempovitoria()
    {
        GameQuizManager.instance.GoSuccess();
    }

    private void tempoderrota()
    {
        GameQuizManager.instance.GoFail();
    }


}
