using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static engine state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh run: an empty scene 0 and empty PlayerPrefs.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Engine.Clear();
        Engine.sceneBuilder = null;
        // Static, and carried into the next scene on purpose; a fresh run starts with it false.
        InGameUI.isGameStart = false;
        Application.LoadLevel(0);
        Engine.Frame();
    }

    protected static void Frames(int count)
    {
        for (int frame = 0; frame < count; frame++)
        {
            Engine.Frame();
        }
    }

    protected static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>Loads a level of the gameplay scene and presses the start dialog's OK.</summary>
    protected static GameplayScene Play(int level)
    {
        GameplayScene scene = GameplayScene.Load(level);
        scene.Wait(0.5f);
        scene.ui.StartOk();
        return scene;
    }

    protected static void Steps(GameplayScene scene, int count)
    {
        for (int frame = 0; frame < count; frame++)
        {
            scene.Step();
        }
    }

    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
