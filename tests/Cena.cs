using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world: the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for a test: each starts as the game does on a new install, with an empty scene,
/// no PlayerPrefs and the scripts' statics cleared, and builds the quiz as the game joins it.
/// </summary>
public abstract class Cena
{
    const BindingFlags Campos = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    protected readonly StringWriter console = new StringWriter();
    protected GameQuizManager quiz;
    protected GameObject board;

    protected Cena()
    {
        UnityHost.Clear();
        PlayerPrefs.DeleteAll();
        Analytics.sentEvents.Clear();
        Lean.Localization.LeanLocalization.CurrentLanguage = null;
        foreach (var campo in typeof(GameQuizManager).Assembly.GetTypes().SelectMany(t => t.GetFields(Campos & ~BindingFlags.Instance)))
            if (!campo.IsLiteral && !campo.IsInitOnly)
                campo.SetValue(null, campo.FieldType.IsValueType ? Activator.CreateInstance(campo.FieldType) : null);
        Console.SetOut(console);
    }

    /// <summary>
    /// A quiz scene: the manager and a board of questions "Question 1", "Question 2"..., inactive as the
    /// scene holds them. Returns the object `depth` levels under "Question 1", where the minigame goes.
    /// </summary>
    protected GameObject Quiz(int depth = 0, int questions = 2)
    {
        var manager = new GameObject("GameQuizManager");
        manager.SetActive(false);
        quiz = manager.AddComponent<GameQuizManager>();
        board = new GameObject("Board");
        for (var i = 1; i <= questions; i++) Child(board, "Question " + i).SetActive(false);
        var where = board.transform.GetChild(0).gameObject;
        for (var i = 1; i <= depth; i++) where = Child(where, "Level " + i);
        return where;
    }

    /// <summary>Loads the scene built: Awake, then the first frame (the manager's Start shows question 1 and its minigame starts).</summary>
    protected void Play()
    {
        quiz.questionBoard = board;
        quiz.gameObject.SetActive(true);
        UnityHost.Frame(0.1f);
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>Adds the script with its fields set, as the editor would.</summary>
    protected static T Add<T>(GameObject target, params (string field, object value)[] fields) where T : Component
    {
        var script = target.AddComponent<T>();
        foreach (var (field, value) in fields) typeof(T).GetField(field, Campos).SetValue(script, value);
        return script;
    }

    protected static T Read<T>(object target, string field) => (T)target.GetType().GetField(field, Campos).GetValue(target);

    protected static void Wait(float seconds) => UnityHost.Run(seconds);

    protected static void Touch(Component script, string message, string name, string tag = "Untagged")
    {
        var other = new GameObject(name) { tag = tag };
        script.gameObject.SendMessage(message, other.AddComponent<PolygonCollider2D>());
    }

    protected bool Question(int index) => board.transform.GetChild(index).gameObject.activeSelf;

    /// <summary>GoSuccess came: question 2 is shown and question 1 is hidden.</summary>
    protected bool Advanced => Question(1) && !Question(0);

    protected static bool Failed(int times = 1) =>
        SceneManager.GetActiveScene().name == "Fail" && PlayerPrefs.GetInt("failNumber", 0) == times;

    protected static IDictionary<string, object> Event(string name) => Analytics.sentEvents.Last(e => e.name == name).data;

    protected static bool Sent(string name) => Analytics.sentEvents.Any(e => e.name == name);
}
