/*
 * Checks GameQuizManager itself: Start shows the first question and reads the stored fail count,
 * and GoSuccess moves through the board. GoFail counts the fail, reports it and loads the Fail
 * scene while the manager and board persist. A second manager in a later scene is removed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class QuizTests : Cena
{
    [Fact]
    public void StartShowsTheFirstQuestionAndGoSuccessWalksTheBoard()
    {
        PlayerPrefs.SetInt("failNumber", 4);
        Quiz(questions: 3);
        Play();
        // failNumber is read from PlayerPrefs at start.
        Assert.Equal(4, quiz.failNumber);
        Assert.True(Question(0) && !Question(1) && !Question(2));

        quiz.GoSuccess();
        Assert.True(!Question(0) && Question(1) && !Question(2));

        quiz.GoSuccess();
        // Once past the last of the three questions, every question is hidden.
        quiz.GoSuccess();
        Assert.True(!Question(0) && !Question(1) && !Question(2));
    }

    [Fact]
    public void GoFailCountsSendsTheQuestionAndLoadsFailKeepingTheQuiz()
    {
        Quiz();
        board.transform.GetChild(0).name = "Question 7";
        var sceneObject = new GameObject("Background");
        Play();

        quiz.GoFail();
        UnityHost.Frame(0.1f);
        Assert.True(Failed());
        Assert.Equal(1, quiz.failNumber);
        // The number after the space in the question's name is sent, so "Question 7" gives 7.
        Assert.Equal(7, Event("Fail")["Question Failed"]);
        // Loading Fail destroys plain scene objects, but the manager and its board live on with
        // question 1 still shown.
        Assert.True(sceneObject == null);
        Assert.True(quiz != null && board != null && Question(0));

        // The quiz scene again: its manager destroys itself and the first one stays.
        var second = new GameObject("GameQuizManager");
        second.SetActive(false);
        var secondBoard = second.AddComponent<GameQuizManager>().questionBoard = new GameObject("Board");
        second.SetActive(true);
        UnityHost.Frame(0.1f);
        // The second manager destroys itself, and instance still points at the first.
        Assert.True(second == null);
        Assert.Same(quiz, GameQuizManager.instance);
        // Its board stays in its scene and goes with it.
        SceneManager.LoadScene("Fail");
        UnityHost.Frame(0.1f);
        // Loading another scene removes the second manager's board but not the first manager's.
        Assert.True(secondBoard == null && board != null);
    }

    [Fact]
    public void AQuestionNameWithNoSpaceSendsNoQuestionField()
    {
        Quiz();
        board.transform.GetChild(0).name = "Final";
        Play();
        quiz.GoFail();
        // A name with no space gives a fail event with no fields, and the fail still happens.
        Assert.Empty(Event("Fail"));
        Assert.True(Failed());
    }

    [Fact]
    public void ScenesChangeThroughTheManagerOrDirectly()
    {
        var botoes = Quiz();
        Play();
        // Both scripts switch the active scene by name.
        Add<baseChangeScene>(botoes).changeScene("Menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Add<ChangeSceneOutSide>(botoes).changeScene("Creditos");
        Assert.Equal("Creditos", SceneManager.GetActiveScene().name);
    }
}
