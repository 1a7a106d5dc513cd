using UnityEngine;

/// <summary>
/// Timed puzzle: a loss is scheduled at 6 seconds, and the first tap schedules a win 3 seconds
/// later, so only a tap before about 3 seconds wins first.
/// </summary>
public class Kriptosuperman : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Invoke("tempoderrota", 6f);
        Invoke("morreu", 5.5f);
    }

    /// <summary>
    /// Static and never reset, so after the first tap in a session later instances never schedule a
    /// win.
    /// </summary>
    private static int contagem = 0;

    public void confereOrdem(int ordem)
    {
        contagem += 1;
        
        if(contagem == 1)
        {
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
