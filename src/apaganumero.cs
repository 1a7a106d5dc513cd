/*
 * Counts correct picks in a static counter shared by all instances. The fourth passaFrame call
 * logs a first success, resets the counter and moves the quiz on. zeraEvaiFail logs the chosen
 * option and how many picks were right, resets the counter and reports a fail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class apaganumero : MonoBehaviour {

    /// <summary>
    /// Because it is static, the count survives the reload of the Fail scene. Only reaching 4 or
    /// calling zeraEvaiFail sets it back to 0.
    /// </summary>
    private static int contador;

	public void passaFrame () {
		contador=contador+1;

		if(contador==4){
            if (PlayerPrefs.GetInt(gameObject.name, 0) < 1)
            {
                IDictionary<string, object> custom = new Dictionary<string, object>();
                custom.Add("Fails to go", GameQuizManager.instance.failNumber);

                Analytics.CustomEvent(gameObject.name + " success", custom);

                PlayerPrefs.SetInt(gameObject.name, 1);
            }
            contador=0;
			GameQuizManager.instance.GoSuccess();
		}

	}

    public void zeraEvaiFail(int option)
    {
        IDictionary<string, object> custom = new Dictionary<string, object>();
        custom.Add("Option Selected", option);
        custom.Add("Options got right", contador);
        custom.Add("Fail number",GameQuizManager.instance.failNumber+ 1);

        Analytics.CustomEvent(gameObject.name + " Fail", custom);


        contador=0;
        GameQuizManager.instance.GoFail();
    }
}
