/*
 * Drives the answer-button minigames under question 1 through their public methods, then checks
 * with the Cena helpers whether the quiz advanced (question 2 shown, question 1 hidden) or loaded
 * the Fail scene. It also checks which analytics events and PlayerPrefs flags came with each
 * outcome. Each test builds its objects with Quiz and Add before Play, because Play runs the first
 * frame, in which the scripts start. Right answers are judged by Advanced and wrong ones by the
 * fields of the fail event they send.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BotoesTests : Cena
{
    [Fact]
    public void BasebehaviourFirstSuccessSetsTheFlagSendsAndAdvances()
    {
        var pergunta = Quiz();
        var bb = Add<basebehaviour>(pergunta);
        Play();
        bb.GoSuccess();
        Assert.True(Advanced);
        // The first success stores 1 under "Question 1" in PlayerPrefs. "Fails to go" is 0 because
        // no fail came before it.
        Assert.Equal(1, PlayerPrefs.GetInt("Question 1"));
        Assert.Equal(0, Event("Question 1 success")["Fails to go"]);
    }

    [Fact]
    public void ASuccessAlreadyFlaggedSendsNoEventAndStillAdvances()
    {
        // The flag is preset before Quiz and Play, so it is already stored when the script starts.
        // The flag only suppresses the success event; the question still advances.
        PlayerPrefs.SetInt("Question 1", 1);
        var bb = Add<basebehaviour>(Quiz());
        Play();
        bb.GoSuccess();
        Assert.False(Sent("Question 1 success"));
        Assert.True(Advanced);
    }

    [Fact]
    public void BasebehaviourWrongOptionFails()
    {
        var bb = Add<basebehaviour>(Quiz());
        Play();
        // The event echoes the pressed option 3. On a fresh install this is the first fail, so
        // Fail number is 1, matching Failed()'s default count.
        bb.GoFail(3);
        Assert.True(Failed());
        Assert.Equal(3, Event("Question 1 Fail")["Option Selected"]);
        Assert.Equal(1, Event("Question 1 Fail")["Fail number"]);
    }

    [Fact]
    public void LuzSolarSucceedsTwoSecondsAfterAColliderLeaves()
    {
        var pergunta = Quiz();
        // The sun script sits on a child "Sol". Its bb field is set to a basebehaviour on the
        // question object, as an editor link would be.
        var luz = Add<InterativaLuzSolar>(Child(pergunta, "Sol"), ("bb", Add<basebehaviour>(pergunta)));
        Play();
        // An untagged collider named "Nuvem" leaves. Success is bracketed at two seconds: not yet
        // at 1.9 s, done by 2.1 s.
        Touch(luz, "OnTriggerExit2D", "Nuvem");
        Wait(1.9f);
        Assert.False(Advanced);
        Wait(0.2f);
        Assert.True(Advanced);
    }

    [Fact]
    public void ApaganumeroSucceedsOnTheFourthFrame()
    {
        var apaga = Add<apaganumero>(Quiz());
        Play();
        // Three frames leave the question in place and the fourth completes it. After success
        // contador reads 0 again.
        for (var i = 0; i < 3; i++) apaga.passaFrame();
        Assert.False(Advanced);
        apaga.passaFrame();
        Assert.True(Advanced);
        Assert.Equal(0, Read<int>(apaga, "contador"));
        Assert.True(Sent("Question 1 success"));
    }

    [Fact]
    public void ApaganumeroWrongOptionFailsWithTheFramesGotRight()
    {
        var apaga = Add<apaganumero>(Quiz());
        Play();
        apaga.passaFrame();
        apaga.passaFrame();
        // After two right frames, wrong option 5 fails the question. "Options got right" reports
        // those 2, and contador is reset to 0 here too.
        apaga.zeraEvaiFail(5);
        Assert.True(Failed());
        Assert.Equal(2, Event("Question 1 Fail")["Options got right"]);
        Assert.Equal(0, Read<int>(apaga, "contador"));
    }

    [Fact]
    public void RelacioneMovesTheHighlightDownAndSucceedsOnFive()
    {
        var pergunta = Quiz();
        var painel = Child(pergunta, "Painel");
        painel.transform.position = new Vector3(100, 50, 0);
        var retangulo = Child(painel, "Retangulo");
        var relacione = Add<InterativaRelacione>(pergunta, ("retangulo", retangulo));
        Play();
        for (var botao = 1; botao <= 4; botao++)
        {
            relacione.ReceiveName(botao);
            // Trace with the panel at (100, 50): button 1 puts the rectangle at y = 50 + 154 − 81
            // = 123, and button 4 puts it at 50 + 154 − 324 = −120. x stays 19 whatever the
            // panel's x.
            Assert.Equal(new Vector3(19, 50 + 154 - 81 * botao, 0), retangulo.transform.position);
        }
        Assert.False(Advanced);
        // Only the fifth press in order completes the run; four leave the question shown.
        relacione.ReceiveName(5);
        Assert.True(Advanced);
        Assert.True(Sent("Question 1 success"));
    }

    [Fact]
    public void RelacioneOutOfOrderFails()
    {
        var pergunta = Quiz();
        var relacione = Add<InterativaRelacione>(pergunta, ("retangulo", Child(Child(pergunta, "Painel"), "Retangulo")));
        Play();
        relacione.ReceiveName(1);
        // Pressing 3 right after 1 fails. The event gives 3 as selected and 2 as the option
        // expected next.
        relacione.ReceiveName(3);
        Assert.True(Failed());
        Assert.Equal(3, Event("Question 1 Fail")["Option Selected"]);
        Assert.Equal(2, Event("Question 1 Fail")["Right option"]);
    }

    [Fact]
    public void RelacionediferenteStartsAtRow73AndSucceedsOnFour()
    {
        var pergunta = Quiz();
        var retangulo = Child(Child(pergunta, "Painel"), "Retangulo");
        var relacione = Add<InterativaRelacionediferente>(pergunta, ("retangulo", retangulo));
        Play();
        relacione.ReceiveName(1);
        // With the panel at the origin, the first press puts the rectangle at y −8. Each later
        // press moves it 81 lower, so after press 3 it is at −8 − 2 × 81 = −170.
        Assert.Equal(new Vector3(-81, -8, 0), retangulo.transform.position);
        relacione.ReceiveName(2);
        relacione.ReceiveName(3);
        Assert.Equal(new Vector3(-81, -170, 0), retangulo.transform.position);
        relacione.ReceiveName(4);
        Assert.True(Advanced);
    }

    [Fact]
    public void RelacionediferenteOutOfOrderFails()
    {
        var pergunta = Quiz();
        var relacione = Add<InterativaRelacionediferente>(pergunta, ("retangulo", Child(Child(pergunta, "Painel"), "Retangulo")));
        Play();
        // Starting with 4 instead of 1 fails at once.
        relacione.ReceiveName(4);
        Assert.True(Failed());
    }

    [Fact]
    public void JutsoInOrderSucceedsOneSecondAfterSixAndEachRightPressShowsOneScene()
    {
        var pergunta = Quiz();
        var cenas = Enumerable.Range(1, 4).Select(i => Child(pergunta, "Cena " + i)).ToArray();
        cenas[2].SetActive(false);
        cenas[3].SetActive(false);
        var jutso = Add<InterativaJutso>(pergunta, ("cenasToHide", new[] { cenas[0], cenas[1] }));
        Play();

        // Before any right press, passaFrame leaves cenas[2] hidden.
        jutso.passaFrame(cenas[2]);
        Assert.False(cenas[2].activeSelf);
        jutso.contaEconfere(1);
        // contaEconfere(1) lets the first passaFrame show cenas[2] and hide both cenasToHide. The
        // next passaFrame with cenas[3] shows nothing, so one right press pays for exactly one
        // scene.
        jutso.passaFrame(cenas[2]);
        jutso.passaFrame(cenas[3]);
        Assert.True(!cenas[0].activeSelf && !cenas[1].activeSelf && cenas[2].activeSelf && !cenas[3].activeSelf);

        // Buttons 2 through 6 finish the order. Success comes one second after the sixth press:
        // not by 0.9 s, done by 1.1 s.
        for (var botao = 2; botao <= 6; botao++) jutso.contaEconfere(botao);
        Wait(0.9f);
        Assert.False(Advanced);
        Wait(0.2f);
        Assert.True(Advanced);
        Assert.True(Sent("Question 1 success"));
    }

    [Fact]
    public void JutsoWrongNumberFails()
    {
        var jutso = Add<InterativaJutso>(Quiz(), ("cenasToHide", new GameObject[0]));
        Play();
        // Pressing 2 first fails, and the event names 1 as the right option.
        jutso.contaEconfere(2);
        Assert.True(Failed());
        Assert.Equal(1, Event("Question 1 Fail")["Right Option"]);
    }

    /// <summary>
    /// Builds five buttons, each with a Text child for its label, and a memorize script asked for 3
    /// values from 1 to 9. It then plays the scene, so the preview and the labels are filled before
    /// returning.
    /// </summary>
    InterativaMemorize Memorize(out Button[] botoes)
    {
        var pergunta = Quiz();
        botoes = Enumerable.Range(1, 5).Select(i =>
        {
            var botao = Add<Button>(Child(pergunta, "Botao " + i));
            Add<Text>(Child(botao.gameObject, "Rotulo"));
            return botao;
        }).ToArray();
        var memorize = Add<InterativaMemorize>(pergunta, ("previewText", Add<Text>(Child(pergunta, "Preview"))), ("botoesOpcoes", botoes),
            ("selectedOptionsText", Add<Text>(Child(pergunta, "Selecionados"))), ("numValores", 3), ("valorMinimo", 1), ("valorMaximo", 9));
        Play();
        return memorize;
    }

    [Fact]
    public void MemorizeShowsTheNumbersOnShuffledButtonsAndTheShownOrderSucceeds()
    {
        var memorize = Memorize(out var botoes);
        // The preview lists the numbers joined by three spaces.
        var mostrados = Read<Text>(memorize, "previewText").text.Split("   ").Select(int.Parse).ToList();
        var rotulos = botoes.Select(b => int.Parse(b.GetComponentInChildren<Text>().text)).ToList();
        Assert.Equal(3, mostrados.Count);
        Assert.All(rotulos, r => Assert.InRange(r, 1, 9));
        // Remove takes each shown number off the label list, so a number shown twice has to be on
        // two different buttons.
        foreach (var valor in mostrados) Assert.True(rotulos.Remove(valor));

        // The clicks go through onClick, so whatever listeners the script added to the buttons are
        // exercised, not VerifyOrder directly.
        foreach (var valor in mostrados)
            botoes.First(b => b.GetComponentInChildren<Text>().text == valor.ToString()).onClick.Invoke();
        Assert.True(Advanced);
        Assert.Equal(string.Join("   ", mostrados), Read<Text>(memorize, "selectedOptionsText").text);
    }

    [Fact]
    public void MemorizeWrongButtonFails()
    {
        var memorize = Memorize(out _);
        var primeiro = int.Parse(Read<Text>(memorize, "previewText").text.Split("   ")[0]);
        // primeiro % 9 + 1 always gives a different value in 1..9: 9 gives 1 and 4 gives 5.
        // Sending it first fails, and the event reports primeiro as the right option.
        memorize.VerifyOrder(primeiro % 9 + 1);
        Assert.True(Failed());
        Assert.Equal(primeiro, Event("Question 1 Fail")["Right Option"]);
    }
}
