// Stand-in for Unity: the built-in components, 2D physics, engine services and script attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic; renders nothing.</summary>
    public class Camera : Behaviour
    {
        private const float orthographicSize = 5f;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>The screen's centre is the camera's position; the screen is 2 * orthographicSize units high.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
        }
    }

    public enum RigidbodyType2D { Dynamic, Static }

    /// <summary>The engine moves it by its velocity each step; no gravity, no collisions.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
        public Vector2 linearVelocity { get; set; }

        public float linearVelocityX
        {
            get => linearVelocity.x;
            set => linearVelocity = new Vector2(value, linearVelocity.y);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        /// <summary>An enabled box of an active object on a masked layer that overlaps; the angle is not applied.</summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            foreach (var box in Engine.Objects.Where(g => g.activeSelf && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<BoxCollider2D>()))
            {
                Vector3 p = box.transform.position;
                if (box.enabled && Math.Abs(p.x - point.x) * 2f < size.x + box.size.x && Math.Abs(p.y - point.y) * 2f < size.y + box.size.y)
                    return box;
            }
            return null;
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
    }

    /// <summary>No clips: it keeps its parameters and the state last played.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();
        private string state;

        public static int StringToHash(string name) => name.GetHashCode();
        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out bool value) && value;
        public void SetTrigger(int id) => parameters[id] = true;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public readonly struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => name == state;
    }

    /// <summary>No sound: Play only marks it playing.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Editor-only drawing: does nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public enum RuntimeInitializeLoadType { BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
    }
}
