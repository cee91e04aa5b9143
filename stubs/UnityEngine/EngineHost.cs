// Stand-in for the Unity engine's player loop, which can't be had here. The one host-facing class,
// for the example and the tests only: fills the build list, loads scenes, steps frames at a fixed
// 60 a second, feeds touches and keys, keeps the log and what the GUI drew, and resets it all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly List<string> Log = new List<string>();
        public static readonly List<(string texture, Rect rect, float rotation)> Drawn = new List<(string, Rect, float)>();
        public static bool Quit;
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool building;
        internal static int sceneIndex, pendingScene = -1;
        static readonly List<(float due, MonoBehaviour owner, Action action)> timers = new List<(float, MonoBehaviour, Action)>();
        static readonly List<(int id, Vector2 from, Vector2 to, int frames, int frame)> fingers = new List<(int, Vector2, Vector2, int, int)>();
        static readonly HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        static bool escapeNext;
        static float fixedTime;
        static double scaledTime;

        public static void Reset()
        {
            objects.Clear(); pendingDestroy.Clear(); timers.Clear(); fingers.Clear(); touching.Clear();
            Log.Clear(); Drawn.Clear(); Scenes.Clear();
            Quit = escapeNext = false; pendingScene = -1; sceneIndex = 0; fixedTime = 0; scaledTime = 0;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1;
            Input.touches = new Touch[0]; Input.escape = false;
            PlayerPrefs.Reset(); AudioListener.pause = false;
            admob.Admob.Instance().Reset(); StartApp.StartAppWrapper.Reset(); Heyzap.HeyzapAds.Reset();
            AppLovin.Reset(); Advertisements.Advertisement.Reset();
        }

        /// <summary>Destroys the scene's objects, runs the builder of scene index, then Awake.</summary>
        public static void LoadScene(int index)
        {
            // Old objects are only flagged destroyed. No OnDisable or OnDestroy is sent, unlike
            // Unity.
            foreach (var o in objects.ToArray()) o.destroyed = true;
            objects.Clear(); timers.Clear(); touching.Clear(); Drawn.Clear();
            sceneIndex = index;
            Debug.Log($"Scene {index} \"{Scenes[index].name}\" loaded");
            building = true;
            try { Scenes[index].build(); }
            finally { building = false; }
            foreach (var b in Behaviours()) Awake(b);
        }

        public static void AddTouch(Vector2 from, Vector2 to, float seconds)
        {
            int id = 0;
            while (fingers.Any(f => f.id == id)) id++;
            fingers.Add((id, from, to, Math.Max(1, (int)Math.Round(seconds / FrameTime)), 0));
        }

        public static void KeyDown(KeyCode key) => escapeNext = key == KeyCode.Escape;

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !Quit; n--) Frame();
        }

        public static void Frame()
        {
            Input.escape = escapeNext;
            escapeNext = false;
            Input.touches = fingers.Select(f => new Touch
            {
                fingerId = f.id,
                position = f.from + (f.to - f.from) * Math.Min(1f, (float)f.frame / f.frames),
                phase = f.frame == 0 ? TouchPhase.Began : f.frame >= f.frames ? TouchPhase.Ended
                    : f.from.x == f.to.x && f.from.y == f.to.y ? TouchPhase.Stationary : TouchPhase.Moved,
            }).ToArray();
            for (int i = fingers.Count - 1; i >= 0; i--)
                if (fingers[i].frame >= fingers[i].frames) fingers.RemoveAt(i);
                else fingers[i] = (fingers[i].id, fingers[i].from, fingers[i].to, fingers[i].frames, fingers[i].frame + 1);

            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time = (float)(scaledTime += Time.deltaTime);
            StartPending();
            // A fixed step is one 60th of a scaled second, so at timeScale 1 FixedUpdate runs once
            // a frame. Unity's default fixed step is 0.02 s.
            for (fixedTime += Time.deltaTime; Time.timeScale > 0 && fixedTime >= FrameTime - 1e-5f; fixedTime -= FrameTime)
            {
                foreach (var b in Running()) Send(b, "FixedUpdate");
                Collide();
            }
            StartPending();
            foreach (var b in Running()) Send(b, "Update");
            foreach (var timer in timers.Where(t => t.due <= Time.time + 1e-3f).ToArray())
            {
                timers.Remove(timer);
                if (timer.owner == null || !timer.owner.destroyed && timer.owner.gameObject.activeInHierarchy) timer.action();
            }
            Drawn.Clear();
            // OnGUI is sent once a frame here, whereas Unity calls it several times a frame, once
            // per GUI event.
            foreach (var b in Running())
            {
                GUI.matrix = Matrix4x4.identity;
                Send(b, "OnGUI");
            }
            foreach (var obj in pendingDestroy.ToArray()) Remove(obj);
            pendingDestroy.Clear();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour b && !b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        /// <summary>
        /// Arguments are passed as given, so an OnCollisionEnter declared without its Collision
        /// parameter fails here, though Unity accepts it.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);

        internal static void Later(float due, MonoBehaviour owner, Action action) => timers.Add((due, owner, action));

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            Later(Time.time + wait, owner, () => Resume(owner, routine));
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());

        static IEnumerable<MonoBehaviour> Running() => Behaviours().Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);

        static void StartPending()
        {
            foreach (var b in Behaviours()) Awake(b);
            foreach (var b in Running().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        /// <summary>Two sphere colliders that start to overlap send OnCollisionEnter to both objects.</summary>
        static void Collide()
        {
            // Any two active sphere colliders collide here, with no Rigidbody needed and no
            // OnCollisionStay or OnCollisionExit. Unity needs a Rigidbody on one of them.
            var colliders = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<SphereCollider>()).Where(c => c != null).ToArray();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    bool overlap = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    if (!overlap) touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        Enter(a.gameObject, b.gameObject);
                        Enter(b.gameObject, a.gameObject);
                    }
                }
        }

        static void Enter(GameObject self, GameObject other)
        {
            var collision = new Collision { gameObject = other, rigidbody = other.GetComponent<Rigidbody>(), transform = other.transform };
            foreach (var b in Running().Where(b => b.gameObject == self)) Send(b, "OnCollisionEnter", collision);
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (obj is GameObject o)
            {
                objects.Remove(o);
                foreach (var child in objects.Where(x => x.transform.parent == o.transform).ToArray()) Remove(child);
                foreach (var component in o.components) component.destroyed = true;
            }
        }
    }
}
