/*
 * Builds a 6 × 6 word search under question 1 and plays it with a simulated mouse drag. It checks
 * which drags colour the letters, which succeed or fail, and which language's word is hidden.
 * Palavras returns the letters indexed by their own posX and posY. Linhas then reads every
 * straight line to find where the word was placed, whatever the random layout.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PalavrasCruzadasTests : Cena
{
    const int Lado = 6;
    GameObject grade;

    /// <summary>The word search under question 1, with its letter prefab kept out of the scene as an asset is.</summary>
    LetraPalavrasCruzadas[,] Palavras(string palavraPt, string palavraEn)
    {
        var pergunta = Quiz();
        var prefabs = new GameObject("Prefabs");
        // The inactive holder keeps the prefab letter out of the running scene, as an asset would
        // be.
        prefabs.SetActive(false);
        var caixa = Child(prefabs, "Letra");
        caixa.AddComponent<RectTransform>().sizeDelta = new Vector2(1, 1);
        caixa.AddComponent<BoxCollider2D>();
        var letra = Add<LetraPalavrasCruzadas>(caixa, ("image", caixa.AddComponent<Image>()), ("text", Add<Text>(Child(caixa, "Texto"))));
        grade = Child(pergunta, "Grade");
        grade.transform.position = new Vector3(10, 5, 0);
        Add<PalavrasCruzadas>(pergunta, ("caixaLetra", letra), ("parentTransform", grade.transform), ("palavraPt", palavraPt), ("palavraEn", palavraEn),
            ("numLetrasHorizontal", Lado), ("numLetrasVertical", Lado), ("percentualVogais", 0.3f));
        Play();

        var letras = new LetraPalavrasCruzadas[Lado, Lado];
        for (var i = 0; i < grade.transform.childCount; i++)
        {
            var l = grade.transform.GetChild(i).GetComponent<LetraPalavrasCruzadas>();
            // Each letter's Text shows its caractere.
            Assert.Equal(l.caractere.ToString(), l.text.text);
            letras[l.posX, l.posY] = l;
        }
        return letras;
    }

    /// <summary>Every straight line of the word's length, as (first, last, letters read from first to last).</summary>
    static (LetraPalavrasCruzadas, LetraPalavrasCruzadas, string)[] Linhas(LetraPalavrasCruzadas[,] letras, int tamanho) =>
        (from x in Enumerable.Range(0, Lado) from y in Enumerable.Range(0, Lado)
         from dx in new[] { -1, 0, 1 } from dy in new[] { -1, 0, 1 }
         let fx = x + dx * (tamanho - 1) let fy = y + dy * (tamanho - 1)
         where (dx != 0 || dy != 0) && fx >= 0 && fx < Lado && fy >= 0 && fy < Lado
         select (letras[x, y], letras[fx, fy], new string(Enumerable.Range(0, tamanho).Select(i => letras[x + dx * i, y + dy * i].caractere).ToArray()))).ToArray();

    /// <summary>
    /// Presses on the first letter, moves to the last and releases there, one frame per step, with
    /// the mouse at each letter's world position.
    /// </summary>
    static void Arrasta(LetraPalavrasCruzadas de, LetraPalavrasCruzadas ate)
    {
        Input.mousePosition = de.transform.position;
        Input.PressButton("Fire1");
        UnityHost.Frame(0.1f);
        Input.mousePosition = ate.transform.position;
        UnityHost.Frame(0.1f);
        Input.ReleaseButton("Fire1");
        UnityHost.Frame(0.1f);
    }

    [Theory]
    [InlineData(null, "GATO", false)]
    [InlineData("English", "CAT", true)]
    public void DraggingOverTheHiddenWordColoursItAndSucceeds(string idioma, string palavra, bool deTrasParaFrente)
    {
        // A null language, Cena's default, hides the Portuguese word in upper case. "English"
        // hides "CAT", which the test drags backwards to show that a reversed drag also counts.
        Lean.Localization.LeanLocalization.CurrentLanguage = idioma;
        var letras = Palavras("gato", "cat");
        Assert.Equal(Lado * Lado, grade.transform.childCount);
        // Rearranged, this says first + last = 2 × the grid position, so the letters are centred
        // on Grade at (10, 5).
        Assert.Equal(grade.transform.position, letras[0, 0].transform.position + letras[Lado - 1, Lado - 1].transform.position - grade.transform.position);

        var (primeira, ultima, _) = Linhas(letras, palavra.Length).First(l => l.Item3 == palavra);
        if (deTrasParaFrente) Arrasta(ultima, primeira); else Arrasta(primeira, ultima);
        // Exactly the word's letters turn blue, the first one included.
        Assert.Equal(palavra.Length, letras.Cast<LetraPalavrasCruzadas>().Count(l => l.image.color.Equals(Color.blue)));
        Assert.Equal(Color.blue, primeira.image.color);
        // Success comes about two seconds after the drag: not by 1.8 s, done by 2.1 s.
        Wait(1.8f);
        Assert.False(Advanced);
        Wait(0.3f);
        Assert.True(Advanced);
    }

    [Fact]
    public void AnotherLineFails()
    {
        var letras = Palavras("gato", "cat");
        // Takes any 4-letter line that is neither GATO nor its reverse.
        var (primeira, ultima, lidas) = Linhas(letras, 4).First(l => l.Item3 != "GATO" && l.Item3 != "OTAG");
        Arrasta(primeira, ultima);
        // The end letter of a wrong drag turns red. The fail follows within 2.1 s and reports the
        // letters read and the right word.
        Assert.Equal(Color.red, ultima.image.color);
        Wait(2.1f);
        Assert.True(Failed());
        Assert.Equal(lidas, Event("Question 1 Fail")["Word tried"]);
        Assert.Equal("GATO", Event("Question 1 Fail")["Right word"]);
    }

    [Fact]
    public void AWordLongerThanTheGridLogsAnErrorAndBuildsNoGrid()
    {
        // "elefante" has 8 letters, more than the 6 to a side, so an error is written to the
        // captured console and Grade stays empty.
        Palavras("elefante", "cat");
        Assert.Contains("Error: Palavra muito longa", console.ToString());
        Assert.Equal(0, grade.transform.childCount);
    }
}
