// Stand-in for Unity's packages: SceneManagement, Events, UI, Playables, URP 2D, Serialization, the Input System,
// Cinemachine and TextMeshPro, with the members the scripts use.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the step.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.SceneToLoad = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.ActiveScene };
        internal static void Loaded(int index) => sceneLoaded?.Invoke(new Scene { buildIndex = index }, LoadSceneMode.Single);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount { get; set; } = 1f;
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    /// <summary>No timeline: Play only marks it playing.</summary>
    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        public void Play() => state = PlayState.Playing;
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class ShadowCaster2D : Behaviour { }
}

namespace UnityEngine.Serialization
{
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.InputSystem
{
    /// <summary>Keeps the value the player's device feeds it; a fed value other than none performs it while enabled.</summary>
    public sealed class InputAction
    {
        private object value;

        public bool enabled { get; private set; }
        public event Action<CallbackContext> performed;

        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public T ReadValue<T>() where T : struct => enabled && value is T v ? v : default;

        /// <summary>The device's part: the host feeds what the player does.</summary>
        public void Feed<T>(T input) where T : struct
        {
            value = input;
            if (enabled && !input.Equals(default(T))) performed?.Invoke(new CallbackContext(this));
        }

        public readonly struct CallbackContext
        {
            internal CallbackContext(InputAction action) => this.action = action;

            public InputAction action { get; }
        }
    }
}

namespace Unity.Cinemachine
{
    public class CinemachineConfiner2D : Behaviour
    {
        public Collider2D BoundingShape2D;
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}
