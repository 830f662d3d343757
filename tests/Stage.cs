using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the program afresh on a scene, as examples/Play does, with the settings saved first;
/// what the program prints is kept in Output.
/// </summary>
static class Stage
{
    public static StringWriter Output;

    public static void Start(string scene, Settings saved = null)
    {
        Engine.Reset();
        Scenes.Register();
        if (saved != null)
            saved.SaveSettings();
        Output = new StringWriter();
        Console.SetOut(Output);
        Engine.LoadLevel(scene);
    }

    public static T Find<T>()
    {
        return Engine.Objects.SelectMany(o => o.GetComponents<T>()).FirstOrDefault();
    }

    public static GameObject Named(string path)
    {
        return Engine.Objects.First(o => (o.transform.parent == null ? "" : o.transform.parent.name + "/") + o.name == path);
    }

    public static void Tap(GameObject go)
    {
        Vector3 p = Engine.ScreenPoint(go);
        Engine.Click(p.x, p.y);
    }

    /// <summary>
    /// What the program printed since the last call.
    /// </summary>
    public static string Printed()
    {
        string text = Output.ToString();
        Output.GetStringBuilder().Clear();
        return text;
    }
}
