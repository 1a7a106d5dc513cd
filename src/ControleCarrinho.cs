/*
 * Drives a claw vehicle through held-button states. The public methods only set movementState,
 * clawState or liftedState, and Update applies them every frame. Each frame the wheels turn toward
 * anguloElevacaoMax or back toward 0 at velocidadeElevacao. The base is shifted vertically by the
 * world y of a grandchild of roda1. The two claw axles turn in opposite directions within
 * rotMinima and rotMaxima, and the base slides along x within posXMinimo and posXMaximo.
 * InvocaFail schedules a fail report two seconds later, which is sent only if the object is still
 * active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ControleCarrinho : MonoBehaviour
{

    [Header("Referências de objetos")]
    [SerializeField] private Transform baseCarro;
    [SerializeField] private Transform eixo1;
    [SerializeField] private Transform eixo2;
    [SerializeField] private Transform roda1;
    [SerializeField] private Transform roda2;

    [Header("Configurações de valores")]
    [SerializeField] private float posXMinimo;
    [SerializeField] private float posXMaximo;
    [SerializeField] private float velocidadeMovimento;
    [SerializeField] private float rotMinima;
    [SerializeField] private float rotMaxima;
    [SerializeField] private float velocidadeRot;
    [SerializeField] private float velocidadeElevacao;
    [SerializeField] private float anguloElevacaoMax;

    private float currentRotation;
    private float currentPosition;
    //0: no movement
    // 1: up
    // -1: down
    private bool liftedState;
    /// <summary>
    /// DescerGarra sets this to 1, SubirGarra to -1 and PararGarra to 0. Positive values raise
    /// currentRotation toward rotMaxima.
    /// </summary>
    private int clawState;
    // 1: right
    // -1: left
    private int movementState;
    /// <summary>
    /// The z angle applied to roda1, with its negative applied to roda2. Update keeps it between 0
    /// and anguloElevacaoMax.
    /// </summary>
    private float tiresRotation;

    // Use this for initialization
    void Start()
    {
        // localEulerAngles reports angles from 0 to 360, so an axle authored at -10 degrees starts
        // here as 350. The first claw input then clamps it to the range rotMinima to rotMaxima.
        currentRotation = eixo1.localEulerAngles.z;
        currentPosition = baseCarro.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (liftedState)
        {
            // For example, with velocidadeElevacao at 90 and a 0.02-second frame, the angle grows
            // by 1.8 degrees per frame until it reaches anguloElevacaoMax.
            tiresRotation = Mathf.Min(anguloElevacaoMax, tiresRotation + Time.deltaTime * velocidadeElevacao);
        }
        else
        {
            tiresRotation = Mathf.Max(0, tiresRotation - Time.deltaTime * velocidadeElevacao);
        }

        roda1.localEulerAngles = new Vector3(0f, 0f, tiresRotation);
        // The opposite signs make the two wheels mirror each other.
        roda2.localEulerAngles = new Vector3(0f, 0f, -tiresRotation);

        // Subtracts the world y of roda1's first grandchild from the base position. If that point
        // moves with the base, this brings it to world y 0 each frame as the wheels turn. roda1
        // must have this child chain.
        baseCarro.transform.position -= new Vector3(0, roda1.GetChild(0).GetChild(0).transform.position.y, 0);

        if (clawState > 0)
        {
            // Speed is in degrees per second, and the Min or Max call keeps the angle within range
            // even after a long frame.
            currentRotation = Mathf.Min(currentRotation + Time.deltaTime * velocidadeRot, rotMaxima);
            AdjustRotation();
        }
        else if (clawState < 0)
        {
            currentRotation = Mathf.Max(currentRotation - Time.deltaTime * velocidadeRot, rotMinima);
            AdjustRotation();
        }

        if (movementState > 0)
        {
            // The clamp stops the base at posXMaximo, and the matching branch below stops it at
            // posXMinimo.
            baseCarro.localPosition = new Vector3(Mathf.Min(posXMaximo, baseCarro.localPosition.x + velocidadeMovimento * Time.deltaTime), baseCarro.localPosition.y, baseCarro.localPosition.z);
        }
        else if (movementState < 0)
        {
            baseCarro.localPosition = new Vector3(Mathf.Max(posXMinimo, baseCarro.localPosition.x - velocidadeMovimento * Time.deltaTime), baseCarro.localPosition.y, baseCarro.localPosition.z);
        }
    }

    private void AdjustRotation()
    {
        eixo1.localEulerAngles = new Vector3(eixo1.localEulerAngles.x, eixo1.localEulerAngles.y, currentRotation);
        // eixo2 gets the negated angle, so the two claw arms open and close symmetrically.
        eixo2.localEulerAngles = new Vector3(eixo2.localEulerAngles.x, eixo2.localEulerAngles.y, -currentRotation);
    }

    public void DescerGarra()
    {
        clawState = 1;
    }

    public void SubirGarra()
    {
        clawState = -1;
    }

    public void PararGarra()
    {
        clawState = 0;
    }

    public void MoverDireita()
    {
        movementState = 1;
    }

    public void MoverEsquerda()
    {
        movementState = -1;
    }

    public void PararMovimento()
    {
        movementState = 0;
    }

    public void TrocaEstado()
    {
        liftedState = !liftedState;
    }

    public void InvocaFail()
    {
        Invoke("Falhou", 2);
    }

    void Falhou()
    {
        // If GameQuizManager hides this question before the two seconds are up, the report is
        // skipped, so a win in that time cancels this fail. The reported fail number is one ahead
        // because GoFail increments failNumber afterwards.
        if (gameObject.activeSelf)
        {
            IDictionary<string, object> custom = new Dictionary<string, object>();
            custom.Add("Fail type", "Missed Claw");
            custom.Add("Fail number", GameQuizManager.instance.failNumber + 1);

            Analytics.CustomEvent(gameObject.name + " Fail", custom);

            GameQuizManager.instance.GoFail();
        }
    }
}
