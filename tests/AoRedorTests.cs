using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AoRedorTests : Cena
{
    /// <summary>
    /// Counts matches in all output so far, so each assertion below checks running totals.
    /// </summary>
    int Vezes(string texto) => Regex.Matches(console.ToString(), texto).Count;

    [Fact]
    public void AdsStartBothSdksShowWhenLoadedAndLoadAgain()
    {
        var objeto = new GameObject("Ads");
        objeto.SetActive(false);
        var ads = objeto.AddComponent<Ads>();
        // Set before activation, so the load made while the object wakes is the one that fails.
        InterstitialAd.loadsToFail = 1;
        objeto.SetActive(true);
        Assert.Same(ads, Ads.instance);
        Assert.Equal(1, Vezes("InLoco Media: started"));
        Assert.Equal(1, Vezes("failed to load"));

        // Not loaded: the call loads one; then it shows, the viewer closes it and the next one loads.
        ads.mostraAds();
        Assert.Equal((0, 1), (Vezes("shown"), Vezes(": loaded")));
        ads.mostraAds();
        Assert.Equal((1, 2), (Vezes("shown"), Vezes(": loaded")));
        Assert.Equal(1, Vezes("fechou admob"));

        // A load that fails after a close is tried again.
        InterstitialAd.loadsToFail = 1;
        ads.mostraAds();
        Assert.Equal((2, 2, 3), (Vezes("shown"), Vezes("failed to load"), Vezes(": loaded")));
    }

    [Fact]
    public void ClickPlayHidesTheButtonForAWhile()
    {
        var botao = new GameObject("Play");
        var click = Add<ClickPlay>(new GameObject("Menu"), ("tempoParaVoltarBt", 2f), ("meuBotao", botao));
        click.Press();
        Assert.False(botao.activeSelf);
        // At 1.9 s the two seconds have not run out; 0.2 s more passes them.
        Wait(1.9f);
        Assert.False(botao.activeSelf);
        Wait(0.2f);
        Assert.True(botao.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FailAfterSecondsShowsOrHidesTheRestartButton(bool escondeOuMostra)
    {
        var recomecar = new GameObject("Recomecar");
        recomecar.SetActive(!escondeOuMostra);
        Add<FailAfterSeconds>(new GameObject("Fail"), ("recomecarButton", recomecar), ("escondeOuMostra", escondeOuMostra));
        // One 0.05 s frame leaves the button as it was; the next 0.1 s gives it the value of
        // escondeOuMostra.
        UnityHost.Frame(0.05f);
        Assert.NotEqual(escondeOuMostra, recomecar.activeSelf);
        Wait(0.1f);
        Assert.Equal(escondeOuMostra, recomecar.activeSelf);
    }

    [Fact]
    public void AnimationScriptLogsAndTakesTheAnimation()
    {
        var alvo = new GameObject("Personagem");
        var animacao = alvo.AddComponent<Animation>();
        var objeto = new GameObject("Script");
        // Left inactive until after Add, so Awake, which this engine runs on activation, comes
        // after the script's setup.
        objeto.SetActive(false);
        var script = Add<AnimationScript>(objeto, ("yourGameObject", alvo));
        objeto.SetActive(true);
        Assert.Contains("trying", console.ToString());
        Assert.Same(animacao, Read<Animation>(script, "yourAnimation"));
    }
}
