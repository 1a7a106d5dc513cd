/*
 * Sets recomecarButton active or inactive, according to escondeOuMostra, 0.1 seconds after Start.
 */
using UnityEngine;

public class FailAfterSeconds : MonoBehaviour {

    public GameObject recomecarButton;
    public bool escondeOuMostra;
	// Use this for initialization
	void Start () {
        Invoke("coloca",0.1f);
	}
    private void coloca()
    {
        recomecarButton.SetActive(escondeOuMostra);

    }
}
