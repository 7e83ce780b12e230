using System;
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
}
