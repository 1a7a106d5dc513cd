/*
 * A survival challenge: any trigger contact with an object tagged naves reports a fail, and
 * tempovitoria reports a success six seconds after Start. The name of the object three levels up
 * keys the analytics events and the first-success flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class gohanpoder : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("tempovitoria",6.0f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        // Each object tagged naves that it touches reports its own fail.
        if (col.GetComponent<PolygonCollider2D>().tag == "naves")
        {
            IDictionary<string, object> custom = new Dictionary<string, object>();
            custom.Add("Object hit", col.gameObject.name);
            custom.Add("Fail number",GameQuizManager.instance.failNumber + 1);
            Analytics.CustomEvent(transform.parent.parent.parent.name + " Fail", custom);
            GameQuizManager.instance.GoFail();
        }

    }

	void tempovitoria()
	{
		if (PlayerPrefs.GetInt(transform.parent.parent.parent.name, 0) < 1)
		{
			IDictionary<string, object> custom = new Dictionary<string, object>();
			custom.Add("Fails to go", GameQuizManager.instance.failNumber);

			Analytics.CustomEvent(transform.parent.parent.parent.name + " success", custom);

			PlayerPrefs.SetInt(transform.parent.parent.parent.name, 1);
		}
		GameQuizManager.instance.GoSuccess();
	}
}
