/*
 * Builds a word-search grid of random letter boxes, writes one target word into it along one of
 * eight directions, and lets the player drag across the grid to select a straight line. Start
 * picks the word by current language, lays out and fills the grid, then places the word. Update
 * tracks the drag each frame and keeps the start cell, direction and length in fields. On release
 * it reads the line both ways and compares it with the word. The line is colored and, two seconds
 * later, Success or Fail reports the result with an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class PalavrasCruzadas : MonoBehaviour
{
    /// <summary>
    /// caixaLetra is the prefab copied once per grid cell; its RectTransform size sets the cell
    /// spacing.
    /// </summary>
    [Header("Referências de arquivos")]
    [SerializeField]
    private LetraPalavrasCruzadas caixaLetra;

    [Header("Referências de objetos")]
    [SerializeField]
    private Transform parentTransform;

    [Header("Configurações de valores")]
    [SerializeField]
    private Color corFundoComum = Color.white;
    [SerializeField]
    private Color corFundoMarcado = Color.green;
    [SerializeField]
    private Color corFundoAcertou = Color.blue;
    [SerializeField]
    private Color corFundoErrou = Color.red;
    [SerializeField]
    private Color corLetraComum = Color.black;
    [SerializeField]
    private Color corLetraMarcada = Color.black;
    [SerializeField]
    private Color corLetraAcertou = Color.black;
    [SerializeField]
    private Color corLetraErrou = Color.black;
    /// <summary>
    /// Words may be typed in any case; Start uppercases them to match the grid's uppercase letters.
    /// </summary>
    [SerializeField]
    private string palavraPt;
    [SerializeField]
    private string palavraEn;
    /// <summary>
    /// Grid width and height in cells; the word must fit in both, since it may run vertically or
    /// diagonally.
    /// </summary>
    [SerializeField]
    private int numLetrasHorizontal;
    [SerializeField]
    private int numLetrasVertical;
    /// <summary>
    /// Chance that a filler cell gets a vowel rather than a consonant; the inspector limits it to
    /// 0..1.
    /// </summary>
    [SerializeField, Range(0, 1)]
    private float percentualVogais;

    /// <summary>
    /// Indexed [column, row]: column 0 is leftmost and row 0 is the top row, since rows are laid
    /// out downward.
    /// </summary>
    private LetraPalavrasCruzadas[,] letras;
    private char[] consoantes = new char[] { 'B', 'C', 'D', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R', 'S', 'T', 'V', 'W', 'X', 'Y', 'Z' };
    private char[] vogais = new char[] { 'A', 'E', 'I', 'O', 'U' };

    /// <summary>
    /// Stays empty until a drag of at least two cells is released; every input check in Update
    /// requires it empty, so after one judged attempt the grid ignores further presses.
    /// </summary>
    private string tentativa = string.Empty;
    /// <summary>
    /// True from a press on a letter until release; keeps the drag logic running between frames.
    /// </summary>
    private bool pressing;
    private int startPosX;
    private int startPosY;
    private int endPosX;
    private int endPosY;

    private string palavra;

    /// <summary>
    /// Placement direction 1 to 8 picked in Start; it is only reported in the failure event.
    /// </summary>
    private int modo;
    /// <summary>
    /// Per-axis step of the current selection, each -1, 0 or 1, plus its length counted in steps,
    /// so a selection covers wordLength + 1 cells.
    /// </summary>
    private int xVerifier;
    private int yVerifier;
    private int wordLength;


    void Start()
    {
        palavraPt = palavraPt.ToUpper();
        palavraEn = palavraEn.ToUpper();

        // Any language other than English uses the Portuguese word.
        if (Lean.Localization.LeanLocalization.CurrentLanguage == "English")
        {
            palavra = palavraEn;
        }
        else
        {
            palavra = palavraPt;
        }

        // Both words are checked against both dimensions because placement may use either one; if
        // any is too long, the grid is never built.
        if (palavraEn.Length > numLetrasHorizontal || palavraEn.Length > numLetrasVertical || palavraPt.Length > numLetrasHorizontal || palavraPt.Length > numLetrasVertical)
        {
            Debug.LogError("Palavra muito longa para a matriz selecionada, aumente a matriz ou use uma palavra menor.");
            return;
        }

        letras = new LetraPalavrasCruzadas[numLetrasHorizontal, numLetrasVertical];
        Vector2 size = caixaLetra.GetComponent<RectTransform>().sizeDelta;

        // Centers the grid on the parent. For 5 columns of width 100, 5/2 gives 2 and an offset of
        // 200, so columns sit at -200 to 200. For 4 columns, the even-count shift makes the offset
        // 150, giving -150, -50, 50, 150.
        float posInicialX = (numLetrasHorizontal / 2) * size.x;
        float posInicialY = (numLetrasVertical / 2) * size.y;

        if (numLetrasHorizontal % 2 == 0)
        {
            posInicialX -= size.x/2;
        }
        if (numLetrasVertical % 2 == 0)
        {
            posInicialY -= size.y/2;
        }

        for (int i = 0; i < numLetrasHorizontal; i++)
        {
            for (int j = 0; j < numLetrasVertical; j++)
            {
                LetraPalavrasCruzadas letra = Instantiate(caixaLetra, parentTransform ? parentTransform : transform);
                // Rows go down as j grows: y starts at posInicialY and drops by one cell height
                // per row.
                letra.transform.localPosition = new Vector3(size.x * i - posInicialX, posInicialY - size.y * j, 0);

                // Random.value lies in 0..1, so a cell becomes a vowel with about the
                // percentualVogais probability.
                if (Random.value > percentualVogais)
                {
                    letra.caractere = consoantes[Random.Range(0, consoantes.Length)];
                    letra.text.text = letra.caractere + string.Empty;
                }
                else
                {
                    letra.caractere = vogais[Random.Range(0, vogais.Length)];
                    letra.text.text = letra.caractere + string.Empty;
                }

                letra.image.color = corFundoComum;
                letra.text.color = corLetraComum;

                letra.posX = i;
                letra.posY = j;

                letras[i, j] = letra;
            }
        }

        // Integer Random.Range excludes 9, giving 1..8: 1 right, 2 left, 3 down, 4 up, 5
        // down-right, 6 up-left, 7 down-left, 8 up-right.
        modo = Random.Range(1, 9);
        char[] palavraSeparada = palavra.ToCharArray();

        switch (modo)
        {
            case 1:
                // The start range keeps the last letter inside: width 8 and a 5-letter word give x
                // in 0..3, ending at most at column 7. The word overwrites filler letters, and
                // filler may by chance spell it elsewhere.
                int x = Random.Range(0, numLetrasHorizontal - palavra.Length + 1);
                int y = Random.Range(0, numLetrasVertical);
                for (int i = 0; i < palavra.Length; i++)
                {
                    letras[x + i, y].caractere = palavraSeparada[i];
                    letras[x + i, y].text.text = palavraSeparada[i] + string.Empty;
                }
                break;
            case 2:
                // Reverse directions start at least len-1 from the left edge: width 8 and 5
                // letters give x in 4..7, writing leftward down to x-4.
                x = Random.Range(palavra.Length - 1, numLetrasHorizontal);
                y = Random.Range(0, numLetrasVertical);
                for (int i = 0; i < palavra.Length; i++)
                {
                    letras[x - i, y].caractere = palavraSeparada[i];
                    letras[x - i, y].text.text = palavraSeparada[i] + string.Empty;
                }
                break;
            case 3:
                x = Random.Range(0, numLetrasHorizontal);
                y = Random.Range(0, numLetrasVertical - palavra.Length + 1);
                for (int i = 0; i < palavra.Length; i++)
                {
                    letras[x, y + i].caractere = palavraSeparada[i];
                    letras[x, y + i].text.text = palavraSeparada[i] + string.Empty;
                }
                break;
            case 4:
                x = Random.Range(0, numLetrasHorizontal);
                y = Random.Range(palavra.Length - 1, numLetrasVertical);
                for (int i = 0; i < palavra.Length; i++)
                {
                    letras[x, y - i].caractere = palavraSeparada[i];
                    letras[x, y - i].text.text = palavraSeparada[i] + string.Empty;
                }
                break;
            // Diagonals apply the bound to both axes, so the word must fit in width and height.
            case 5:
                x = Random.Range(0, numLetrasHorizontal - palavra.Length + 1);
                y = Random.Range(0, numLetrasVertical - palavra.Length + 1);
                for (int i = 0; i < palavra.Length; i++)
                {
                    letras[x + i, y + i].caractere = palavraSeparada[i];
                    letras[x + i, y + i].text.text = palavraSeparada[i] + string.Empty;
                }
                break;
            case 6:
                x = Random.Range(palavra.Length - 1, numLetrasHorizontal);
                y = Random.Range(palavra.Length - 1, numLetrasVertical);
                for (int i = 0; i < palavra.Length; i++)
                {
                    letras[x - i, y - i].caractere = palavraSeparada[i];
                    letras[x - i, y - i].text.text = palavraSeparada[i] + string.Empty;
                }
                break;
            case 7:
                x = Random.Range(palavra.Length - 1, numLetrasHorizontal);
                y = Random.Range(0, numLetrasVertical - palavra.Length + 1);
                for (int i = 0; i < palavra.Length; i++)
                {
                    letras[x - i, y + i].caractere = palavraSeparada[i];
                    letras[x - i, y + i].text.text = palavraSeparada[i] + string.Empty;
                }
                break;
            case 8:
                x = Random.Range(0, numLetrasHorizontal - palavra.Length + 1);
                y = Random.Range(palavra.Length - 1, numLetrasVertical);
                for (int i = 0; i < palavra.Length; i++)
                {
                    letras[x + i, y - i].caractere = palavraSeparada[i];
                    letras[x + i, y - i].text.text = palavraSeparada[i] + string.Empty;
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A new drag starts only while no attempt has been judged; a raycast with zero direction
        // returns the collider under the pointer.
        if (Input.GetButtonDown("Fire1") && tentativa == string.Empty)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

            if (hit && hit.collider.GetComponent<LetraPalavrasCruzadas>())
            {
                LetraPalavrasCruzadas letra = hit.collider.GetComponent<LetraPalavrasCruzadas>();
                startPosX = letra.posX;
                startPosY = letra.posY;
                // The start cell is marked right away so a single cell shows as selected.
                letra.image.color = corFundoMarcado;
                letra.text.color = corLetraMarcada;
                pressing = true;
            }
        }
        if (pressing)
        {
            // While the button is held, the highlight is rebuilt from scratch each frame toward
            // the cell under the pointer; if the pointer is off the letters, the last selection
            // stays.
            if (Input.GetButton("Fire1") && tentativa == string.Empty)
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

                if (hit && hit.collider.GetComponent<LetraPalavrasCruzadas>())
                {
                    LetraPalavrasCruzadas letra = hit.collider.GetComponent<LetraPalavrasCruzadas>();

                    foreach (LetraPalavrasCruzadas l in letras)
                    {
                        l.image.color = corFundoComum;
                        l.text.color = corLetraComum;
                    }

                    // The four straight cases cover the same row or the same column. Steps point
                    // from the start cell toward the current cell, and the loops color the span in
                    // index order either way.
                    if (letra.posY == startPosY && startPosX > letra.posX)
                    {
                        for (int i = letra.posX; i <= startPosX; i++)
                        {
                            letras[i, startPosY].image.color = corFundoMarcado;
                            letras[i, startPosY].text.color = corLetraMarcada;
                        }
                        xVerifier = -1;
                        yVerifier = 0;
                        wordLength = startPosX - letra.posX;
                    }
                    else if (letra.posY == startPosY && startPosX < letra.posX)
                    {
                        for (int i = startPosX; i <= letra.posX; i++)
                        {
                            letras[i, startPosY].image.color = corFundoMarcado;
                            letras[i, startPosY].text.color = corLetraMarcada;
                        }

                        xVerifier = 1;
                        yVerifier = 0;
                        wordLength = letra.posX - startPosX;
                    }
                    else if (letra.posX == startPosX && startPosY > letra.posY)
                    {
                        for (int i = letra.posY; i <= startPosY; i++)
                        {
                            letras[startPosX, i].image.color = corFundoMarcado;
                            letras[startPosX, i].text.color = corLetraMarcada;
                        }
                        xVerifier = 0;
                        yVerifier = -1;
                        wordLength = startPosY - letra.posY;
                    }
                    else if (letra.posX == startPosX && startPosY < letra.posY)
                    {
                        for (int i = startPosY; i <= letra.posY; i++)
                        {
                            letras[startPosX, i].image.color = corFundoMarcado;
                            letras[startPosX, i].text.color = corLetraMarcada;
                        }
                        xVerifier = 0;
                        yVerifier = 1;
                        wordLength = letra.posY - startPosY;
                    }
                    else if (Mathf.Abs(letra.posX - startPosX) == Mathf.Abs(letra.posY - startPosY) && Mathf.Abs(letra.posX - startPosX) != 0)
                    {
                        // Diagonals need equal distances on both axes: start (2,5) and pointer
                        // (4,3) give aDiff 2, aAdd 1 and bAdd -1, marking (2,5), (3,4) and (4,3).
                        int aDiff = Mathf.Abs(letra.posX - startPosX);
                        int aAdd = (letra.posX > startPosX) ? 1 : -1;
                        int bAdd = (letra.posY > startPosY) ? 1 : -1;
                        for (int i = 0; i <= aDiff; i++)
                        {
                            letras[startPosX + aAdd * i, startPosY + bAdd * i].image.color = corFundoMarcado;
                            letras[startPosX + aAdd * i, startPosY + bAdd * i].text.color = corLetraMarcada;
                        }
                        xVerifier = aAdd;
                        yVerifier = bAdd;
                        wordLength = aDiff;
                    }
                    else
                    {
                        // Any other cell, including the start itself, leaves only the start marked
                        // and length 0, which release treats as no selection.
                        foreach (LetraPalavrasCruzadas l in letras)
                        {
                            l.image.color = corFundoComum;
                            l.text.color = corLetraComum;
                        }
                        letras[startPosX, startPosY].image.color = corFundoMarcado;
                        letras[startPosX, startPosY].text.color = corLetraMarcada;
                        xVerifier = 0;
                        yVerifier = 0;
                        wordLength = 0;
                    }
                }
            }
            else if (tentativa == string.Empty)
            {
                // Reached when the button is up after a drag was in progress.
                pressing = false;
                foreach (LetraPalavrasCruzadas l in letras)
                {
                    l.image.color = corFundoComum;
                    l.text.color = corLetraComum;
                }
                // A length under 1 ends the drag without using up the attempt, since tentativa
                // stays empty and a new press can start.
                if(wordLength < 1)
                {
                    Debug.Log("Seleção errada de palavra");
                    return;
                }
                tentativa = string.Empty;
                string t2 = string.Empty;
                // Reads the line from start to end into tentativa and from end to start into t2,
                // so a drag in either direction can match: for the word SOL dragged from L to S,
                // tentativa is LOS and t2 is SOL.
                for (int i = 0; i <= wordLength; i++)
                {
                    tentativa += letras[startPosX + xVerifier * i, startPosY + yVerifier * i].caractere;
                }
                for (int i = wordLength; i >= 0; i--)
                {
                    t2 += letras[startPosX + xVerifier * i, startPosY + yVerifier * i].caractere;
                }
                Debug.Log("Jogador formou a palavra: " + tentativa);
                Debug.Log("Jogador formou a palavra2: " + t2);
                // A reversed match is copied into tentativa so the single comparison below covers
                // both directions.
                if(t2 == palavra)
                {
                    tentativa =t2;
                }
                if (tentativa == palavra)
                {
                    for (int i = 0; i <= wordLength; i++)
                    {
                        letras[startPosX + xVerifier * i, startPosY + yVerifier * i].image.color = corFundoAcertou;
                        letras[startPosX + xVerifier * i, startPosY + yVerifier * i].text.color = corLetraAcertou;
                    }
                    // The colors stay visible for two seconds before the result is reported;
                    // tentativa is left filled, so no new drag starts.
                    Invoke("Success", 2);
                }
                else
                {
                    for (int i = 0; i <= wordLength; i++)
                    {
                        letras[startPosX + xVerifier * i, startPosY + yVerifier * i].image.color = corFundoErrou;
                        letras[startPosX + xVerifier * i, startPosY + yVerifier * i].text.color = corLetraErrou;
                    }
                    Invoke("Fail", 2);
                }
            }
        }
    }

    /// <summary>
    /// A PlayerPrefs flag keyed by the object's name limits the success event to the first win on
    /// this device.
    /// </summary>
    private void Success()
    {
        if (PlayerPrefs.GetInt(gameObject.name, 0) < 1)
        {
            IDictionary<string, object> eventData = new Dictionary<string, object>();
            eventData.Add("Fails to go", GameQuizManager.instance.failNumber);
            Analytics.CustomEvent(gameObject.name + " success", eventData);
            PlayerPrefs.SetInt(gameObject.name, 1);
        }
        GameQuizManager.instance.GoSuccess();
    }

    private void Fail()
    {
        // Reports the forward reading of the failed line together with the target word and
        // placement mode.
        IDictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("Word tried", tentativa);
        eventData.Add("Right word", palavra);
        eventData.Add("Puzzle mode", modo);
        eventData.Add("Fail number", GameQuizManager.instance.failNumber + 1);
        Analytics.CustomEvent(gameObject.name + " Fail", eventData);

        GameQuizManager.instance.GoFail();
    }
}
