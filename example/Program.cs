// The host's part, as Unity would play it: builds the scenes from the scripts in src/, runs the frames
// of the engine stand-in and plays the quiz with a player's taps, printing what happens.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the quiz as a player would. Main loads the Quiz scene and then makes a fixed run of taps
/// through Toca: each tap is a direct call into a script, followed by half a second of frames.
/// Passa runs 0.1-second frames. When the active scene name no longer matches cena, the name last
/// built, Passa builds that scene by hand through Monta. Monta keeps the Fail scene's restart
/// button in recomecar so that a later tap can reach it.
/// </summary>
static class Program
{
    static string cena = "";
    static GameObject recomecar;

    static void Main()
    {
        SceneManager.LoadScene("Quiz");
        Passa(0.2f);

        Toca("right answer on question 1", () => Pergunta(0).GetComponent<basebehaviour>().GoSuccess());
        Toca("wrong order on question 2", () => Pergunta(1).GetComponent<InterativaRelacione>().ReceiveName(2));
        Toca("the ad", () => Ads.instance.mostraAds());
        if (recomecar.activeSelf) Toca("restart", () => recomecar.GetComponent<baseChangeScene>().changeScene("Quiz"));
        Toca("1 to 5 on question 2", () => { for (var i = 1; i <= 5; i++) Pergunta(1).GetComponent<InterativaRelacione>().ReceiveName(i); });
        Toca("four frames on question 3", () => { for (var i = 0; i < 4; i++) Pergunta(2).GetComponent<apaganumero>().passaFrame(); });
    }

    static GameObject Pergunta(int indice) => GameQuizManager.instance.questionBoard.transform.GetChild(indice).gameObject;

    static void Toca(string toque, Action acao)
    {
        Console.WriteLine($"> player: {toque}");
        acao();
        // Half a second is five 0.1-second frames, so invokes, coroutines and scene loads set off
        // by the tap all run before the next tap.
        Passa(0.5f);
    }

    /// <summary>Runs the frames; a scene that the scripts load is built, as Unity would.</summary>
    static void Passa(float segundos)
    {
        // The 1e-6 keeps a sum of frame steps that lands a hair short of the target from costing
        // one more frame.
        for (var fim = UnityHost.time + segundos - 1e-6; UnityHost.time < fim;)
        {
            UnityHost.Frame(0.1f);
            // LoadScene renames the active scene at once but destroys the old objects only at the
            // end of a frame, so building after the frame means the old scene is already gone.
            if (SceneManager.GetActiveScene().name == cena) continue;
            cena = SceneManager.GetActiveScene().name;
            Console.WriteLine($"-- scene \"{cena}\" loaded");
            Monta(cena);
        }
        var board = GameQuizManager.instance.questionBoard.transform;
        var ativa = "none";
        for (var i = 0; i < board.childCount; i++)
            if (board.GetChild(i).gameObject.activeSelf) ativa = board.GetChild(i).name;
        Console.WriteLine($"   scene \"{cena}\", question shown: {ativa}");
    }

    static void Monta(string nome)
    {
        if (nome == "Quiz")
        {
            var gerente = new GameObject("GameQuizManager");
            // The manager stays inactive while its board is attached, because Awake runs here only
            // on objects active in the hierarchy; it wakes on SetActive(true) with questionBoard
            // already set.
            gerente.SetActive(false);
            var board = gerente.AddComponent<GameQuizManager>().questionBoard = new GameObject("QuestionBoard");
            Filho(board, "Question 1").AddComponent<basebehaviour>();
            var pergunta2 = Filho(board, "Question 2");
            pergunta2.AddComponent<InterativaRelacione>().retangulo = Filho(Filho(pergunta2, "Painel"), "Retangulo");
            Filho(board, "Question 3").AddComponent<apaganumero>();
            gerente.SetActive(true);
        }
        else if (nome == "Fail")
        {
            recomecar = new GameObject("Recomecar");
            recomecar.SetActive(false);
            recomecar.AddComponent<baseChangeScene>();
            var falha = new GameObject("FailAfterSeconds").AddComponent<FailAfterSeconds>();
            falha.recomecarButton = recomecar;
            falha.escondeOuMostra = true;
            new GameObject("Ads").AddComponent<Ads>();
        }
    }

    static GameObject Filho(GameObject pai, string nome)
    {
        var filho = new GameObject(nome);
        filho.transform.SetParent(pai.transform);
        filho.SetActive(false);
        return filho;
    }
}
