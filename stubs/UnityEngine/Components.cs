// Stand-in for the Unity engine's components, GUI and UI, which can't be had here: they hold what
// the scripts set, for the host to print; there is no physics simulation, rendering or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None, FreezeAll }

    public class Rigidbody : Component
    {
        public float drag;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public bool autoConfigureConnectedAnchor = true;
        public Vector3 connectedAnchor;
    }

    /// <summary>Centred on its object; EngineHost sends OnCollisionEnter when two start to overlap.</summary>
    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Transform transform { get; internal set; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float range = 10f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public IReadOnlyDictionary<string, bool> Bools => bools;
    }

    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float minDistance = 1f;
        public bool playOnAwake = true;
        public bool mute;
        public void Play() => Debug.Log($"AudioSource on {gameObject.name} plays {clip?.name}");
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Texture2D : Object
    {
    }

    public class GUIStyle
    {
        public string name = "";
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    /// <summary>Immediate-mode GUI: what is drawn each frame goes to EngineHost.Drawn.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture2D image) => EngineHost.Drawn.Add((image?.name, position, matrix.rotation));

        /// <summary>True when a touch ends inside the rect this frame.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            EngineHost.Drawn.Add(("button " + style?.name, position, matrix.rotation));
            return Array.Exists(Input.touches, t => t.phase == TouchPhase.Ended && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix.rotation += angle;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    /// <summary>onClick is what the host invokes when the player presses the button.</summary>
    public class Button : Behaviour
    {
        public bool interactable = true;
        public Action onClick;
    }
}
