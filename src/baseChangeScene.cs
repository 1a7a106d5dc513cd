/*
 * Forwards a scene name to GameQuizManager, which loads that scene.
 */
using UnityEngine;

public class baseChangeScene : MonoBehaviour {

    public baseChangeScene()
    {
    }
	
	public void changeScene(string sceneName)
    {
		GameQuizManager.instance.GoOtherScene (sceneName);
    }
}
