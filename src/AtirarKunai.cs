using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AtirarKunai : MonoBehaviour
{

    public UnityEngine.Transform Bramefen;
    public GameObject[] alvo;
    public float sliderSpeed;
    private float x;
    bool dentroDoLimite = true;
    bool subindo = true;

    public AtirarKunai()
    { }
	/// <summary>
	/// Survival for ten seconds counts as success unless a limit was hit, which clears dentroDoLimite.
	/// </summary>
	void Start () {
		// Move from -100 to 100



        Invoke("vitoria", 10f);
	}
	
	// Update is called once per frame
	void Update () {


        // Speed grows by 5 per second, so the swing keeps getting faster until it stops.
        sliderSpeed = sliderSpeed + Time.deltaTime * 5;

        // The movement, how it works: mX = mX + t * speed * direction
        if (subindo)
        {
            x = x + Time.deltaTime * sliderSpeed;

            // Hitting either ±100 limit ends the round; speed is set to zero and Update stops, so
            // the angle freezes at the limit and the fail is scheduled once.
            if (x >= 100)
            {
                dentroDoLimite = false;
                sliderSpeed = 0;
                Invoke("derrota", 0.5f);
                enabled = false;
            }
        }
        else
        {

            // The same rule applies downward; x is also the z rotation in degrees.
            x = x - Time.deltaTime * sliderSpeed;
            if (x <= -100)
            {
                dentroDoLimite = false;
                sliderSpeed = 0;
                Invoke("derrota", 0.5f);
                enabled = false;
            }
        }

        Bramefen.localEulerAngles = new Vector3(0, 0, x);

    }

    /// <summary>
    /// true swings up and false swings down, driven by UI input.
    /// </summary>
    public void changemove(bool direcao)
    {

        subindo = direcao;

    }

    void vitoria()
    {
        // Blocks the timed win after a limit has been hit.
        if (dentroDoLimite == true)
        {
            if (PlayerPrefs.GetInt(gameObject.name, 0) < 1)
            {
                IDictionary<string, object> custom = new Dictionary<string, object>();
                custom.Add("Fails to go", GameQuizManager.instance.failNumber);

                Analytics.CustomEvent(gameObject.name + " success", custom);

                PlayerPrefs.SetInt(gameObject.name, 1);
            }
            GameQuizManager.instance.GoSuccess();
        }
    }

    void derrota()
    {

        IDictionary<string, object> custom = new Dictionary<string, object>();
        custom.Add("Target value", x);
        custom.Add("Fail number",GameQuizManager.instance.failNumber + 1);

        Analytics.CustomEvent(gameObject.name + " Fail", custom);


        GameQuizManager.instance.GoFail();
    }
}
