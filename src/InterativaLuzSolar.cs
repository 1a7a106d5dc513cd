using UnityEngine;

/// <summary>
/// Reports success two seconds after any collider leaves this trigger, whatever collider it is.
/// </summary>
public class InterativaLuzSolar : MonoBehaviour
{
    [SerializeField]
    private basebehaviour bb;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Invoke by method name; renaming GoSuccess on bb breaks this silently at runtime.
        bb.Invoke("GoSuccess", 2f);
    }
}
