/*
 * Counts joined pieces on one shared instance. Once the count reaches connectionNumber, it waits
 * 1.5 seconds, logs a first-win success event and reports success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class InterativaMontar : MonoBehaviour
{
    public int connectionNumber;
    private int score;
    public static InterativaMontar instance;


    // Start is called before the first frame update
    void Start()
    {
        // The first instance to start becomes the shared one; any later one destroys its own
        // object.
        if (instance == null)
        {
            instance = this;

        }
        else
        {
            Destroy(gameObject);
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void piecesJoined()
    {
        score += 1;
        Debug.Log("score");
        if (score >= connectionNumber)
        {
            // Invoke finds the method by its string name, so renaming Success breaks this call
            // without a compile error.
            Invoke("Success", 1.5f) ;
        }

    }

    private void Success()
    {
        if (PlayerPrefs.GetInt(gameObject.name, 0) < 1)
        {
            IDictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Fails to go", GameQuizManager.instance.failNumber);
            Analytics.CustomEvent(gameObject.name + " success", eventData);
            PlayerPrefs.SetInt(gameObject.name, 1);
        }
        GameQuizManager.instance.GoSuccess();
    }

    

}
