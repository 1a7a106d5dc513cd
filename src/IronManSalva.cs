/*
 * Fails on contact with a ship-tagged collider and succeeds on touching the object named energia.
 * After 24 seconds it fails unless that success already happened.
 */
using UnityEngine;

public class IronManSalva : MonoBehaviour
{

    private bool ganhou;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("tempovitoria", 24f);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<PolygonCollider2D>().tag == "naves")
        {
            GameQuizManager.instance.GoFail();
        }

        else if (col.GetComponent<PolygonCollider2D>().name == "energia")
        {
            // Set so the 24-second timer does not fail a won round.
            ganhou = true;
            GameQuizManager.instance.GoSuccess();
        }
    }

    private void tempovitoria()
    {
        if (!ganhou)
        {
            GameQuizManager.instance.GoFail();
        }
    }

}
