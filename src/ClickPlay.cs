/*
 * Hides a button when it is pressed and shows it again after tempoParaVoltarBt seconds.
 */
using UnityEngine;

public class ClickPlay : MonoBehaviour {
	public float tempoParaVoltarBt;
	public GameObject meuBotao;

	public void Press()
	{
		meuBotao.SetActive(false);
		Invoke ("desabilitaBotao", tempoParaVoltarBt);
	}

	void desabilitaBotao()
	{
		meuBotao.SetActive (true);
	}
	
}
