/*
 * Moves the object to a random spot every time seconds, and counts a win if it is clicked before
 * failTime. The parent's name keys the PlayerPrefs flag and the analytics events. A click disables
 * the component, which stops the jumping and makes the scheduled Derrotado return early.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class CuboMove : MonoBehaviour {

    private float rx;
	private float ry;
    public float time;
    public float failTime;
	private float t;




	// Use this for initialization
	void Start () {

        Invoke("Derrotado", failTime);


    }
	
	// Update is called once per frame
	void Update () {
		t = t + Time.deltaTime;

		if (t >= time) {
			// Random.value lies between 0 and 1, so x spans -8 to 8 and y spans -2 to 3.5.
			rx=Random.value*16-8;
			ry=Random.value*5.5f-2;
			transform.position = new Vector3 (rx, ry, 0);
			t = 0;
		}
	}

    private void OnMouseDown()
    {
		if(PlayerPrefs.GetInt(transform.parent.name, 0) < 1){

			IDictionary<string,object> custom = new Dictionary<string, object>(); 
			custom.Add("Fails to go",GameQuizManager.instance.failNumber);

			Analytics.CustomEvent(transform.parent.name + " success", custom);

			PlayerPrefs.SetInt (transform.parent.name, 1);
		}
        GameQuizManager.instance.GoSuccess();
        enabled = false;
    }

    void Derrotado()
    {
        // Invoke still runs on a disabled component, so this check is what cancels the timeout
        // after a win.
        if (!enabled)
        {
            return;
        }

        IDictionary<string, object> custom = new Dictionary<string, object>();
        custom.Add("Fail number",GameQuizManager.instance.failNumber + 1);

        Analytics.CustomEvent(transform.parent.name + " Fail", custom);

        GameQuizManager.instance.GoFail();
    }
}
