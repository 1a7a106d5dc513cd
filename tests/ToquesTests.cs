/*
 * Covers the tapping and timing minigames: tap-counting animations, spheres, Kriptosuperman, the
 * jumping cube, the matching click, the kunai swing, the volcano experiment, the assembly and the
 * claw cart. Each test builds its objects under question 1 and plays the scene. It then drives
 * public methods or SendMessage and steps the clock with Wait. Timed outcomes are bracketed by one
 * check just before the expected moment and one just after. Several tests rebuild after
 * UnityHost.Clear to show that state from a first round does not carry into a new scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToquesTests : Cena
{
    /// <summary>Question 1, a panel, and the tapping script on the panel with its animator beside it.</summary>
    (GameObject jogo, Animator animador) Toques(Type script)
    {
        // The panel is one level under question 1, with the animator object and the game object as
        // siblings under it.
        var painel = Quiz(depth: 1);
        var animador = Add<Animator>(Child(painel, "Animacao"));
        var jogo = Child(painel, "Jogo");
        // The script type is known only at run time, so AddComponent<T> is closed over it by
        // reflection. GetField with no flags finds the public field animacao, which is set to the
        // animator's object.
        var adiciona = typeof(GameObject).GetMethod(nameof(GameObject.AddComponent)).MakeGenericMethod(script);
        script.GetField("animacao").SetValue(adiciona.Invoke(jogo, null), animador.gameObject);
        Play();
        return (jogo, animador);
    }

    [Theory]
    [InlineData(typeof(Arqueiro), "goFlash", 8f)]
    [InlineData(typeof(gokusasj), "ssj", 3f)]
    [InlineData(typeof(gokucell), "ganhou", 1.5f)]
    [InlineData(typeof(flash), "goFlash", 8f)]
    public void TwentyFiveTapsPlayTheWinAndSucceedLater(Type script, string gatilho, float atraso)
    {
        var (jogo, animador) = Toques(script);
        // Taps are numbered from 0. The first 24 do not trigger the win animation; the 25th, index
        // 24, does.
        for (var i = 0; i < 24; i++) jogo.SendMessage("confereOrdem", i);
        Assert.False(animador.GetBool(gatilho));
        jogo.SendMessage("confereOrdem", 24);
        Assert.True(animador.GetBool(gatilho));
        // Success follows after each script's delay, checked 0.1 s before and after. Eight more
        // seconds then pass the seven-second fail point with no fail.
        Wait(atraso - 0.1f);
        Assert.False(Advanced);
        Wait(0.2f);
        Assert.True(Advanced);
        Wait(8);
        Assert.False(Failed());

        // Played again in a new scene, the count starts from zero.
        UnityHost.Clear();
        (jogo, _) = Toques(script);
        for (var i = 0; i < 25; i++) jogo.SendMessage("confereOrdem", i);
        Wait(atraso + 0.1f);
        Assert.True(Advanced);
    }

    [Theory]
    [InlineData(typeof(Arqueiro), null, 0f)]
    [InlineData(typeof(gokusasj), "normal", 0f)]
    [InlineData(typeof(gokucell), "perdeu", 1.5f)]
    [InlineData(typeof(flash), null, 0f)]
    public void FewerTapsFailAtSevenSeconds(Type script, string gatilho, float atraso)
    {
        var (jogo, animador) = Toques(script);
        // These 24 taps are one short of 25. There is no fail by 6.9 s, and a fail by 7.1 s plus
        // the delay, with gokucell's loss taking 1.5 s longer. Arqueiro and flash have no
        // animation checked.
        for (var i = 0; i < 24; i++) jogo.SendMessage("confereOrdem", i);
        Wait(6.9f);
        Assert.False(Failed());
        Wait(0.2f + atraso);
        Assert.True(Failed());
        if (gatilho != null) Assert.True(animador.GetBool(gatilho));
    }

    [Fact]
    public void SevenSpheresTappedSucceed()
    {
        var pergunta = Quiz();
        var esferas = Enumerable.Range(1, 7).Select(i => Add<InterativaEsferas>(Child(pergunta, "Esfera " + i))).ToArray();
        Play();
        // Each tapped sphere is deactivated. Six leave the question in place and the seventh
        // succeeds.
        foreach (var esfera in esferas.Take(6)) esfera.Contaedeleta();
        Assert.False(Advanced);
        Assert.All(esferas.Take(6), e => Assert.False(e.gameObject.activeSelf));
        esferas[6].Contaedeleta();
        Assert.True(Advanced);

        // Played again in a new scene, the count starts from zero.
        UnityHost.Clear();
        pergunta = Quiz();
        esferas = Enumerable.Range(1, 7).Select(i => Add<InterativaEsferas>(Child(pergunta, "Esfera " + i))).ToArray();
        Play();
        foreach (var esfera in esferas) esfera.Contaedeleta();
        Assert.True(Advanced);
    }

    [Fact]
    public void KriptosupermanTapSucceedsThreeSecondsLater()
    {
        var kripto = Add<Kriptosuperman>(Quiz());
        Play();
        // One tap wins three seconds later. Three more seconds then pass the six-second fail point
        // with no fail.
        kripto.confereOrdem(1);
        Wait(2.9f);
        Assert.False(Advanced);
        Wait(0.2f);
        Assert.True(Advanced);
        Wait(3);
        Assert.False(Failed());

        // Played again in a new scene, the first tap wins again.
        UnityHost.Clear();
        kripto = Add<Kriptosuperman>(Quiz());
        Play();
        kripto.confereOrdem(1);
        Wait(3.1f);
        Assert.True(Advanced);
    }

    [Fact]
    public void KriptosupermanWithNoTapFailsAtSixSeconds()
    {
        Add<Kriptosuperman>(Quiz());
        Play();
        // The start is expected to write this Invoke error to the captured console, and the
        // six-second fail comes all the same.
        Assert.Contains("Error: Invoke: Kriptosuperman has no method morreu", console.ToString());
        Wait(5.9f);
        Assert.False(Failed());
        Wait(0.2f);
        Assert.True(Failed());
    }

    [Fact]
    public void CuboJumpsEveryIntervalAndAClickSucceedsAndCancelsTheFail()
    {
        // With time 1 and failTime 5, the cube moves every second and fails at 5 s unless clicked.
        var cubo = Add<CuboMove>(Child(Quiz(), "Cubo"), ("time", 1f), ("failTime", 5f));
        Play();
        Wait(1);
        var p = cubo.transform.position;
        // After one interval the cube has left the origin for a point with x in −8..8 and y in
        // −2..3.5.
        Assert.NotEqual(Vector3.zero, p);
        Assert.InRange(p.x, -8, 8);
        Assert.InRange(p.y, -2, 3.5f);

        cubo.gameObject.SendMessage("OnMouseDown");
        Assert.True(Advanced);
        Assert.True(Sent("Question 1 success"));
        // Waiting past failTime after the success brings no fail.
        Wait(5);
        Assert.False(Failed());
    }

    [Fact]
    public void CuboNotClickedFailsAtFailTime()
    {
        Add<CuboMove>(Child(Quiz(), "Cubo"), ("time", 1f), ("failTime", 5f));
        Play();
        Wait(4.9f);
        Assert.False(Failed());
        Wait(0.2f);
        Assert.True(Failed());
        // The timed fail also sends the question's fail event.
        Assert.True(Sent("Question 1 Fail"));
    }

    static readonly string[] textosPt = { "gato", "cão", "pato" }, textosEn = { "cat", "dog", "duck" };

    (CliqueNaHora clique, Image imagem, Text texto, Sprite[] sprites) Clique()
    {
        var pergunta = Quiz();
        // The three sprites line up by index with the three words in each language.
        var sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        var imagem = Add<Image>(Child(pergunta, "Imagem"));
        var texto = Add<Text>(Child(pergunta, "Texto"));
        // Sprite and text change on separate periods, 0.3 s and 0.5 s, so their indexes drift in
        // and out of matching.
        var clique = Add<CliqueNaHora>(pergunta, ("imageObject", imagem), ("textObject", texto), ("sprites", sprites),
            ("textosPt", textosPt), ("textosEn", textosEn), ("tempoEntreTrocaSprite", 0.3f), ("tempoEntreTrocaTexto", 0.5f));
        Play();
        return (clique, imagem, texto, sprites);
    }

    [Fact]
    public void CliqueNaHoraOnAMatchFreezesAndSucceeds()
    {
        Lean.Localization.LeanLocalization.CurrentLanguage = "English";
        var (clique, imagem, texto, sprites) = Clique();
        var (primeiraImagem, primeiroTexto) = (imagem.sprite, texto.text);
        // Steps frames until both sprite and text have changed from their first values and their
        // indexes in sprites and textosEn agree. The assert caps the search at 1000 frames.
        for (var i = 0; primeiraImagem == imagem.sprite || primeiroTexto == texto.text || Array.IndexOf(sprites, imagem.sprite) != Array.IndexOf(textosEn, texto.text); i++)
        {
            Assert.True(i < 1000);
            UnityHost.Frame(0.1f);
        }
        clique.Clicou();
        var (sprite, text) = (imagem.sprite, texto.text);
        Wait(0.3f);
        Assert.False(Advanced);
        // After the click, both sprite and text stay frozen. Success arrives between 0.3 s and 0.5
        // s.
        Assert.Equal((sprite, text), (imagem.sprite, texto.text));
        Wait(0.2f);
        Assert.True(Advanced);
    }

    [Fact]
    public void CliqueNaHoraOnAMismatchFails()
    {
        var (clique, imagem, texto, sprites) = Clique();
        while (Array.IndexOf(sprites, imagem.sprite) == Array.IndexOf(textosPt, texto.text)) UnityHost.Frame(0.1f);
        clique.Clicou();
        Wait(0.5f);
        Assert.True(Failed());
        // Text Index is the shown word's index in textosPt.
        Assert.Equal(Array.IndexOf(textosPt, texto.text), Event("Question 1 Fail")["Text Index"]);
    }

    [Fact]
    public void KunaiSwingSpeedsUpTurnsAndSurvivingTenSecondsSucceeds()
    {
        var pergunta = Quiz();
        var bramefen = Child(pergunta, "Bramefen").transform;
        var kunai = Add<AtirarKunai>(pergunta, ("Bramefen", bramefen), ("sliderSpeed", 10f));
        Play();
        // sliderSpeed starts at 10 and grows by about 5 per second.
        var velocidade = kunai.sliderSpeed;
        Wait(1);
        Assert.InRange(kunai.sliderSpeed - velocidade, 4.9f, 5.1f);
        var alto = bramefen.localEulerAngles.z;
        Assert.True(alto > 10);
        // changemove(false) turns the swing so the angle falls.
        kunai.changemove(false);
        Wait(1);
        Assert.True(bramefen.localEulerAngles.z < alto);
        for (var i = 0; i < 7; i++)
        {
            kunai.changemove(i % 2 == 0);
            Wait(1);
        }
        // After 1 + 1 + 7 s of waits, 0.9 s more is short of success and 1.1 s is past it.
        Wait(0.9f);
        Assert.False(Advanced);
        Wait(0.2f);
        Assert.True(Advanced);
    }

    [Fact]
    public void KunaiReachingTheLimitFailsOnceHalfASecondLater()
    {
        var pergunta = Quiz();
        var bramefen = Child(pergunta, "Bramefen").transform;
        Add<AtirarKunai>(pergunta, ("Bramefen", bramefen), ("sliderSpeed", 10f));
        Play();
        while (bramefen.localEulerAngles.z < 100) UnityHost.Frame(0.1f);
        Wait(0.4f);
        Assert.False(Failed());
        // The fail comes after 0.4 s but within 6.4 s. No success follows, even past the ten
        // seconds that win in the previous test.
        Wait(6);
        Assert.True(Failed());
        Assert.False(Advanced);
    }

    ExperimentoVulcao Vulcao(out Animator frasco, out Animator vulcao, out Slider medidor)
    {
        var pergunta = Quiz();
        frasco = Add<Animator>(Child(pergunta, "Frasco"));
        vulcao = Add<Animator>(Child(pergunta, "Vulcao"));
        medidor = Add<Slider>(Child(pergunta, "Medidor"));
        // The pour window is 2 to 4 s, valorDoMedidorMinimo is 0.5, and 1 s separates the result
        // from what follows it.
        var experimento = Add<ExperimentoVulcao>(pergunta, ("frascoAnimator", frasco), ("vulcaoAnimator", vulcao), ("medidor", medidor),
            ("valorDoMedidorMinimo", 0.5f), ("tempoMinimo", 2f), ("tempoMaximo", 4f), ("tempoDepoisDoResultado", 1f));
        Play();
        return experimento;
    }

    [Fact]
    public void VulcaoStoppedInTimeSucceeds()
    {
        var experimento = Vulcao(out var frasco, out var vulcao, out var medidor);
        experimento.ComeçarVirar();
        Assert.True(frasco.GetBool("Virando"));
        Wait(1);
        // The meter stays at 0 while the flask is still turning, until the "Turned" state is
        // played.
        Assert.Equal(0, medidor.value);
        frasco.Play("Turned");
        Wait(2.5f);
        // After 2.5 s in "Turned", the meter reads about 0.625 and the volcano's Success flag is
        // set.
        Assert.InRange(medidor.value, 0.62f, 0.63f);
        Assert.True(vulcao.GetBool("Success"));
        experimento.PararDeVirar();
        Assert.False(frasco.GetBool("Virando"));
        // Success follows the stop by tempoDepoisDoResultado, 1 s: not at 0.95 s, done by 1.05 s.
        Wait(0.95f);
        Assert.False(Advanced);
        Wait(0.1f);
        Assert.True(Advanced);
    }

    [Fact]
    public void VulcaoPouredTooLongFails()
    {
        var experimento = Vulcao(out var frasco, out var vulcao, out _);
        experimento.ComeçarVirar();
        frasco.Play("Turned");
        // Pouring for 4.5 s is past tempoMaximo 4, so Fail is set. The event's Time is about the
        // time poured.
        Wait(4.5f);
        Assert.True(vulcao.GetBool("Fail"));
        experimento.PararDeVirar();
        Wait(1.2f);
        Assert.True(Failed());
        Assert.InRange((float)Event("Question 1 Fail")["Time"], 4.4f, 4.6f);
    }

    [Fact]
    public void MontarSucceedsAfterTheLastConnection()
    {
        var montar = Add<InterativaMontar>(Quiz(), ("connectionNumber", 3));
        Play();
        montar.piecesJoined();
        montar.piecesJoined();
        // Two of three connections do nothing even after 2 s. The third succeeds between 1.4 s and
        // 1.6 s later.
        Wait(2);
        Assert.False(Advanced);
        montar.piecesJoined();
        Wait(1.4f);
        Assert.False(Advanced);
        Wait(0.2f);
        Assert.True(Advanced);
    }

    [Fact]
    public void CarrinhoMovesTurnsLiftsWithinItsLimitsAndInvocaFailFails()
    {
        var pergunta = Quiz();
        var partes = new[] { "baseCarro", "eixo1", "eixo2", "roda1", "roda2" }.ToDictionary(n => n, n => Child(pergunta, n).transform);
        Child(Child(partes["roda1"].gameObject, "Eixo"), "Chao").transform.localPosition = new Vector3(0, -1, 0);
        var carrinho = Add<ControleCarrinho>(pergunta, ("baseCarro", partes["baseCarro"]), ("eixo1", partes["eixo1"]), ("eixo2", partes["eixo2"]),
            ("roda1", partes["roda1"]), ("roda2", partes["roda2"]), ("posXMinimo", -2f), ("posXMaximo", 2f), ("velocidadeMovimento", 1f),
            ("rotMinima", -30f), ("rotMaxima", 30f), ("velocidadeRot", 20f), ("velocidadeElevacao", 10f), ("anguloElevacaoMax", 20f));
        Play();

        // At 1 per second for 3 s the base would move 3, but it stops at posXMaximo 2. One second
        // to the left then gives 1, and PararMovimento holds it there.
        carrinho.MoverDireita();
        Wait(3);
        Assert.Equal(2, partes["baseCarro"].localPosition.x);
        carrinho.MoverEsquerda();
        Wait(1);
        carrinho.PararMovimento();
        Wait(1);
        Assert.InRange(partes["baseCarro"].localPosition.x, 0.99f, 1.01f);

        // At 20 degrees per second, 2 s would turn 40, so the arms stop at ±30. Rising for 4 s
        // sweeps the 60 degrees to the opposite limits.
        carrinho.DescerGarra();
        Wait(2);
        Assert.Equal((30f, -30f), (partes["eixo1"].localEulerAngles.z, partes["eixo2"].localEulerAngles.z));
        carrinho.SubirGarra();
        Wait(4);
        Assert.Equal((-30f, 30f), (partes["eixo1"].localEulerAngles.z, partes["eixo2"].localEulerAngles.z));

        // TrocaEstado lifts the wheels to ±20, the limit, since 10 degrees per second for 3 s
        // would be 30. A second call lowers them back to 0.
        carrinho.TrocaEstado();
        Wait(3);
        Assert.Equal((20f, -20f), (partes["roda1"].localEulerAngles.z, partes["roda2"].localEulerAngles.z));
        carrinho.TrocaEstado();
        Wait(3);
        Assert.Equal(0, partes["roda1"].localEulerAngles.z);

        // InvocaFail fails the question two seconds later, with fail type "Missed Claw".
        carrinho.InvocaFail();
        Wait(1.9f);
        Assert.False(Failed());
        Wait(0.2f);
        Assert.True(Failed());
        Assert.Equal("Missed Claw", Event("Question 1 Fail")["Fail type"]);
    }
}
