using UnityEngine;

/// <summary>
/// Each instance disables itself when tapped; the shared static count reaches success only after
/// the seventh tap across all instances.
/// </summary>
public class InterativaEsferas : MonoBehaviour
{
    /// <summary>
    /// Static, so it persists across scenes and reloads and is never reset here; a replay starts
    /// from the previous count.
    /// </summary>
    private static int contador = 0;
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
