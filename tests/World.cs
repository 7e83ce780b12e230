using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A freshly booted world on scene 0 of the example, with what a test adds to it.</summary>
static class World
{
    private static Action<DemoScene> extra;

    static World()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 0) DemoScene.Load(extra);
        };
    }

    public static DemoScene Boot(Action<DemoScene> build = null)
    {
        extra = build;
        Engine.Boot();
        return DemoScene.Current;
    }

    /// <summary>A TimerBlowUp with its text, added to the scene being built.</summary>
    public static TimerBlowUp AddTimer(int seconds, int stopQuest)
    {
        var timer = DemoScene.Make("Timer", 0f, 0f, typeof(TimerBlowUp)).GetComponent<TimerBlowUp>();
        Engine.Set(timer, "TimerText", DemoScene.Make("TimerText", 0f, 3f, typeof(TMP_Text)).GetComponent<TMP_Text>());
        Engine.Set(timer, "Timer", seconds);
        return Engine.Set(timer, "stopQuest", stopQuest);
    }
}
