/*
 * Each clicked zombie is removed and counted in a counter shared by all instances, and the fifth
 * click reports success. A zombie touching a car-tagged collider reports failure. Both outcomes
 * reset the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class InterativaZombie : MonoBehaviour
{

    private static int contador = 0;
    

    void OnMouseDown()
    {
        
        contador += 1;
        Debug.Log(contador);
        // Destroy takes effect later in the frame, so the rest of this method still runs.
        Destroy(gameObject);
        if (contador == 5)
        {
            // Progress and analytics are keyed by the great-grandparent's name, not this object's.
            if (PlayerPrefs.GetInt(transform.parent.parent.parent.name, 0) < 1)
            {
                IDictionary<string, object> eventData = new Dictionary<string, object>();
                eventData.Add("Fails to go", GameQuizManager.instance.failNumber);
                Analytics.CustomEvent(transform.parent.parent.parent.name + " success", eventData);
                PlayerPrefs.SetInt(transform.parent.parent.parent.name, 1);
            }

            GameQuizManager.instance.GoSuccess();
            contador = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.GetComponent<PolygonCollider2D>().tag == "car")
        {
            IDictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Object hit", transform.parent.gameObject.name);
            eventData.Add("Fail number", GameQuizManager.instance.failNumber + 1);
            Analytics.CustomEvent(transform.parent.parent.parent.name + " Fail", eventData);
            GameQuizManager.instance.GoFail();
            contador = 0;
        }

    }
}
