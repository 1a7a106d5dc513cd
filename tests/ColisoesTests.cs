/*
 * Fires trigger and click messages at the collision minigames and checks which names and tags lead
 * to success, to the Fail scene or to a timed outcome. Touch makes a fresh object with a
 * PolygonCollider2D, a name and a tag, so each test varies only those.
 */
using UnityEngine;
using Xunit;

public class ColisoesTests : Cena
{
    [Fact]
    public void NaveTouchingAnObstacleFails()
    {
        var nave = Add<InterativaNave>(Quiz());
        Play();
        // Tagged "Obstaculo", the object fails the question even though it is named "Esfera".
        Touch(nave, "OnTriggerEnter2D", "Esfera", "Obstaculo");
        Assert.True(Failed());
    }

    [Fact]
    public void NaveTouchingTheSphereSucceeds()
    {
        var nave = Add<InterativaNave>(Quiz());
        Play();
        // An untagged "Asteroide" does nothing; only "Esfera" succeeds.
        Touch(nave, "OnTriggerEnter2D", "Asteroide");
        Assert.False(Advanced);
        Touch(nave, "OnTriggerEnter2D", "Esfera");
        Assert.True(Advanced);
    }

    [Fact]
    public void FiveZombiesClickedSucceed()
    {
        // The zombies sit two levels under question 1.
        var rua = Quiz(depth: 2);
        var zumbis = new GameObject[5];
        for (var i = 0; i < 5; i++) Add<InterativaZombie>(zumbis[i] = Child(rua, "Zumbi " + i));
        Play();
        foreach (var zumbi in zumbis)
        {
            Assert.False(Advanced);
            zumbi.SendMessage("OnMouseDown");
            // The frame lets the destroy take effect, after which Unity's == reports the object as
            // null.
            UnityHost.Frame(0.1f);
            Assert.True(zumbi == null);
        }
        Assert.True(Advanced);
        Assert.True(Sent("Question 1 success"));
    }

    [Fact]
    public void AZombieTouchingTheCarFails()
    {
        var zumbi = Add<InterativaZombie>(Child(Quiz(depth: 2), "Zumbi"));
        Play();
        Touch(zumbi, "OnTriggerEnter2D", "Carro", "car");
        Assert.True(Failed());
        // The event names "Level 2", the zombie's parent, not the car or the zombie itself.
        Assert.Equal("Level 2", Event("Question 1 Fail")["Object hit"]);
    }

    [Fact]
    public void IronManReachingTheEnergySucceedsAndTheTimerNoLongerFails()
    {
        var ironMan = Add<IronManSalva>(Quiz());
        Play();
        Touch(ironMan, "OnTriggerEnter2D", "energia");
        Assert.True(Advanced);
        // After success, 25 more seconds run past the 24-second limit with no fail.
        Wait(25);
        Assert.False(Failed());
    }

    [Fact]
    public void IronManTouchingAShipFails()
    {
        var ironMan = Add<IronManSalva>(Quiz());
        Play();
        // The "naves" tag fails the question even when the object is named "energia".
        Touch(ironMan, "OnTriggerEnter2D", "energia", "naves");
        Assert.True(Failed());
    }

    [Fact]
    public void IronManNotWinningIn24SecondsFails()
    {
        Add<IronManSalva>(Quiz());
        Play();
        Wait(23.9f);
        Assert.False(Failed());
        Wait(0.2f);
        Assert.True(Failed());
    }

    [Fact]
    public void GohanSurvivingSixSecondsSucceeds()
    {
        Add<gohanpoder>(Child(Quiz(depth: 2), "Gohan"));
        Play();
        Wait(5.9f);
        Assert.False(Advanced);
        Wait(0.2f);
        Assert.True(Advanced);
        Assert.True(Sent("Question 1 success"));
    }

    [Fact]
    public void GohanTouchingAShipFails()
    {
        var gohan = Add<gohanpoder>(Child(Quiz(depth: 2), "Gohan"));
        Play();
        Touch(gohan, "OnTriggerEnter2D", "Nave 3", "naves");
        Assert.True(Failed());
        // Here the event names the ship that was hit.
        Assert.Equal("Nave 3", Event("Question 1 Fail")["Object hit"]);
    }
}
