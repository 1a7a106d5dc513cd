/*
 * Runs a pouring timing game. While the flask animator is in its Turned state and the pour is
 * held, contadorTempo grows and fills the slider. ComeçarVirar and PararDeVirar only set virando
 * and the animator's Virando bool. When atrasarParada is set, time keeps counting for as long as
 * the flask stays in Turned, even after release. At or past tempoMinimo the volcano shows success,
 * and past tempoMaximo it shows failure. The result is reported tempoDepoisDoResultado seconds
 * after the pour ends, and the component is disabled so the result is reported once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ExperimentoVulcao : MonoBehaviour
{
    [Header("Referências de objetos")]
    [SerializeField] private Animator frascoAnimator;
    [SerializeField] private Animator vulcaoAnimator;
    [SerializeField] private Slider medidor;

    [Header("Configurações de valores")]
    [Tooltip("Número de referência do valor da variável \"value\" do Slider quando está no ponto mínimo para sucesso")]
    [SerializeField] private float valorDoMedidorMinimo;
    [SerializeField] private float tempoMinimo;
    [SerializeField] private float tempoMaximo;
    [SerializeField] private float tempoDepoisDoResultado;
    [SerializeField] private bool atrasarParada;

    [System.NonSerialized] public bool virando;

    private float contadorTempo;
    private float tempoVirandoFrasco;

    private void Start()
    {

    }

    public void ComeçarVirar()
    {
        virando = true;
        tempoVirandoFrasco = 0;
        frascoAnimator.SetBool("Virando", true);
    }

    public void PararDeVirar()
    {
        virando = false;
        frascoAnimator.SetBool("Virando", false);
    }

    private void Update()
    {
        if (frascoAnimator.GetCurrentAnimatorStateInfo(0).IsName("Turned"))
        {
            if (virando || atrasarParada)
            {
                contadorTempo += Time.deltaTime;
                // Scaled so the slider reads valorDoMedidorMinimo exactly at tempoMinimo. For
                // example, with a minimum value of 0.5 and a tempoMinimo of 2 seconds, the slider
                // reads 0.25 after one second.
                medidor.value = contadorTempo * valorDoMedidorMinimo / tempoMinimo;
                if (contadorTempo > tempoMaximo)
                {
                    // The trigger is set again every frame while this holds. After tempoMaximo,
                    // this Fail trigger comes after the Success triggers set earlier.
                    vulcaoAnimator.SetTrigger("Fail");
                }
                else if (contadorTempo >= tempoMinimo)
                {
                    vulcaoAnimator.SetTrigger("Success");
                }
            }
            else
            {
                // Reached when the flask still shows Turned but the pour has stopped; the outcome
                // uses the time counted so far.
                if (contadorTempo > tempoMaximo)
                {
                    Invoke("Fail", tempoDepoisDoResultado);
                    enabled = false;
                }
                else if (contadorTempo >= tempoMinimo)
                {
                    Invoke("Success", tempoDepoisDoResultado);
                    enabled = false;
                }
                else
                {
                    // Below tempoMinimo the round stays open, so the player can tilt again and add
                    // to contadorTempo, which ComeçarVirar does not reset.
                    tempoVirandoFrasco += Time.deltaTime;
                }
            }
        }
        else
        {
            // Also covers the flask animating back out of Turned after it is released.
            if (contadorTempo > tempoMaximo)
            {
                Invoke("Fail", tempoDepoisDoResultado);
                enabled = false;
            }
            else if (contadorTempo >= tempoMinimo)
            {
                Invoke("Success", tempoDepoisDoResultado);
                enabled = false;
            }
            else
            {
                tempoVirandoFrasco += Time.deltaTime;
            }
        }
    }

    void Success()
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

    void Fail()
    {
        IDictionary<string, object> custom = new Dictionary<string, object>();
        // On this path the time reported is always above tempoMaximo.
        custom.Add("Time", contadorTempo);
        custom.Add("Fail number",GameQuizManager.instance.failNumber + 1);

        Analytics.CustomEvent(gameObject.name + " Fail", custom);

        GameQuizManager.instance.GoFail();
    }
}
