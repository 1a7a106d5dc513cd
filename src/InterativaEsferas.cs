using UnityEngine;

/// <summary>
/// Each instance disables itself when tapped; the shared static count reaches success only after
/// the seventh tap across all instances.
/// </summary>
public class InterativaEsferas : MonoBehaviour
{
    /// <summary>
    /// Static, so it persists across scenes and reloads; each sphere's Start sets it back to zero, so
    /// a replay starts from none.
    /// </summary>
    private static int contador = 0;
    void Start()
    {
        contador = 0;
    }
    public void Contaedeleta()
    {
        contador += 1;
        Debug.Log(contador);
        gameObject.SetActive(false);
        if(contador == 7)
        {
            GameQuizManager.instance.GoSuccess();
        }
    }
    
}
