/*
 * Runs the quiz as a sequence of child objects under questionBoard, with one active at a time.
 * Start reads the saved fail count and shows the first child. Each GoSuccess hides all children
 * and activates the next one. GoFail saves the count, logs the question number and loads the Fail
 * scene. questionIndex starts at -1, so the first NextQuestion lands on child 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using UnityEngine.Analytics;

public class GameQuizManager : MonoBehaviour {

    public static GameQuizManager instance;

    public GameObject questionBoard;

    private int questionIndex = -1;
    public int failNumber;

    /// <summary>
    /// Keeps one manager and its board across scene loads; duplicates destroy themselves, including
    /// when the Fail scene returns, and leave their board to the scene.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(questionBoard);
    }

    // Use this for initialization
    public void Start () {
        // The count is kept in PlayerPrefs, so it survives scene loads and restarts.
        failNumber = PlayerPrefs.GetInt("failNumber",0);
        
        NextQuestion();
    }

    public void GoFail()
    {   
        failNumber += 1;
		PlayerPrefs.SetInt("failNumber",failNumber);

        IDictionary<string, object> custom = new Dictionary<string, object>();
        // A child named with a space and a number, such as "Question 7", logs 7. A name without a
        // space logs no question field, and a second word that is not a number makes Int32.Parse
        // throw.
        if(questionBoard.transform.GetChild(questionIndex).name.Split(' ').Length>1)
        {
            custom.Add("Question Failed", Int32.Parse(questionBoard.transform.GetChild(questionIndex).name.Split(' ')[1]));
        }
        Analytics.CustomEvent("Fail", custom);

        SceneManager.LoadScene("Fail");
    }

    public void GoSuccess()
    {
        NextQuestion();
    }

    void NextQuestion()
    {
        HideQuestion();
        questionIndex += 1;

        // Past the last child nothing is shown, and EndQuiz runs, which has an empty body.
        if (questionIndex < questionBoard.transform.childCount)
        {
            questionBoard.transform.GetChild(questionIndex).gameObject.SetActive(true);
        }
        else
        {
            EndQuiz();
        }
    }

    void EndQuiz()
    {
    }

    void HideQuestion()
    {
        for (int i = 0; i < questionBoard.transform.childCount; i++)
        {
            // Hides every child, not only the current one, so the result does not depend on which
            // child was active.
            questionBoard.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

	public void GoOtherScene(string nomeScene){
		SceneManager.LoadScene (nomeScene);
	}

}
