/*
 * Loads a scene by name directly, without going through GameQuizManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeSceneOutSide : MonoBehaviour
{
    public ChangeSceneOutSide() { }
	
	public void changeScene(string nomeScene){
		SceneManager.LoadScene (nomeScene);
	}
}
