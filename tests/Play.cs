using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// 遊戲的狀態在靜態欄位裡，測試一個一個跑
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A game started at LOGO through the example's host, in its own save folder, with a fixed seed.</summary>
public sealed class Play : IDisposable
{
    /// <summary>
    /// A fresh folder per game keeps tests from sharing save files.
    /// </summary>
    public readonly string Save = Path.Combine(Path.GetTempPath(), "giftshop-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();

    /// <summary>The game's static fields as they were before any test.</summary>
    static readonly Dictionary<FieldInfo, object> Initial = typeof(Singleton).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => Copy(f.GetValue(null)));

    /// <summary>
    /// Arrays are cloned so that writes into a static array, such as RegisterStory[1] = 5, never
    /// reach the snapshot. The clone is shallow, and other reference values are shared as they are.
    /// </summary>
    static object Copy(object value) => value is Array array ? array.Clone() : value;

    public Play() => Restart();

    /// <summary>Quits and starts the game again on the same save folder.</summary>
    public void Restart()
    {
        // Every writable static field is put back first, so state from an earlier test or an
        // earlier run never carries into this one. Const and readonly fields are skipped.
        foreach (var (field, value) in Initial)
            field.SetValue(null, Copy(value));
        Engine.Reset();
        Engine.Log = output;
        // The fixed seed makes random rewards come out the same on every run.
        UnityEngine.Random.InitState(7);
        Host.Start(Save);
    }

    /// <summary>A game saved at GameMain, its save files then changed (file, text, new text), continued at GameMain.</summary>
    public static Play Continued(params string[] edits)
    {
        var play = new Play();
        play.Load("GameMain");
        play.Do("click Save", "wait 1");
        // Edits come in triples. A count not divisible by three throws IndexOutOfRangeException.
        for (int i = 0; i < edits.Length; i += 3)
            play.Edit(edits[i], edits[i + 1], edits[i + 2]);
        // Restart so the game reads the edited files.
        play.Restart();
        play.Do("click Logo", "click StartGame", "wait 1");
        return play;
    }

    /// <summary>Opens a scene directly, as the scene before it would.</summary>
    public void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>Carries out the commands; returns what was printed meanwhile.</summary>
    public string Do(params string[] commands)
    {
        // Only text written after this point is returned. The writer keeps everything across
        // restarts.
        int start = output.GetStringBuilder().Length;
        foreach (var command in commands)
            Host.Execute(command);
        return output.ToString().Substring(start);
    }

    public string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    public string File(string name) => System.IO.File.ReadAllText(Path.Combine(Save, name));

    /// <summary>Changes the first occurrence of a text in a save file.</summary>
    public void Edit(string name, string from, string to)
    {
        string text = File(name);
        // If the text is absent, IndexOf returns -1 and Substring(0, -1) throws, so an edit that
        // misses fails loudly.
        int at = text.IndexOf(from);
        System.IO.File.WriteAllText(Path.Combine(Save, name), text.Substring(0, at) + to + text.Substring(at + from.Length));
    }

    /// <summary>Also fails the test when a script threw (the engine logs it and goes on, as Unity does).</summary>
    public void Dispose()
    {
        // The folder is deleted before the error check, so it is removed even when the check
        // fails.
        Directory.Delete(Save, true);
        Xunit.Assert.Empty(Engine.Errors);
    }
}
