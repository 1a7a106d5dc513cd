/*
 * Caches the Animation component of the assigned GameObject when the script wakes.
 */
using UnityEngine;

public class AnimationScript : MonoBehaviour {

	private Animation yourAnimation;
	public GameObject yourGameObject;

	void Awake(){
        Debug.Log("trying");
		yourAnimation = yourGameObject.GetComponent<Animation>();
	}
}
