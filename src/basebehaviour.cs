/*
 * Shared answer handlers for quiz buttons. GoFail logs the chosen option and the fail count before
 * reporting a fail. GoSuccess logs a success only the first time this object's name is won on the
 * device.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class basebehaviour : MonoBehaviour {

	public basebehaviour(){}

	public void GoFail(int option){
		IDictionary<string,object> custom = new Dictionary<string, object>(); 
		custom.Add("Option Selected",option);
		// One is added because the manager increments failNumber only after this event is sent.
		custom.Add("Fail number",GameQuizManager.instance.failNumber + 1);

		Analytics.CustomEvent(gameObject.name + " Fail", custom);
		GameQuizManager.instance.GoFail();
	}

	public void GoSuccess(){
		
		if(PlayerPrefs.GetInt(gameObject.name, 0) < 1){

			IDictionary<string,object> custom = new Dictionary<string, object>(); 
			custom.Add("Fails to go",GameQuizManager.instance.failNumber);

			Analytics.CustomEvent(gameObject.name + " success", custom);

			PlayerPrefs.SetInt (gameObject.name, 1);
		}
		GameQuizManager.instance.GoSuccess();
	}
}
