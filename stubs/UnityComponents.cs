// Stand-in for the Unity engine's components and assets (UnityEngine, UnityEngine.SceneManagement):
// the Animator (standing in for the project's controller and its 0.5 s enter and close clips),
// Resources (prefabs read from Resources/*.json beside the program), scenes, cameras, canvases,
// sprites, sound, particles and colliders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Plays clip aimStatus (0 enter, 1 close), each 0.5 s of unscaled time, and at its end
    /// sends OnAnimEnterFinish or OnAnimCloseFinish to the components of its object.</summary>
    public class Animator : Behaviour
    {
        const float ClipLength = 0.5f;
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();
        int playing;
        float clipTime;
        bool eventSent;

        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetTrigger(string name) => triggers.Add(name);
        /// <summary>
        /// Here GetBool reports whether SetTrigger was called with that name, and a trigger stays
        /// set until the object is reactivated; in Unity a trigger is reset once a transition
        /// consumes it.
        /// </summary>
        public bool GetBool(string name) => triggers.Contains(name);

        internal void ResetState()
        {
            ints.Clear(); triggers.Clear();
            playing = 0; clipTime = 0; eventSent = false;
        }

        internal void Tick(float dt)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            int status = GetInteger("aimStatus");
            if (status != playing) { playing = status; clipTime = 0; eventSent = false; }
            if (eventSent || (playing != 0 && playing != 1)) return;
            clipTime += dt;
            if (clipTime + 1e-4f < ClipLength) return;
            eventSent = true;
            gameObject.SendMessage(playing == 0 ? "OnAnimEnterFinish" : "OnAnimCloseFinish");
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity projects the point through the camera; here it comes back unchanged.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing, unlike Unity; only the clip's name is printed.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => StandIn.Print("sound: " + clip.name);
    }

    public class ParticleSystem : Component
    {
        [SerializeField] Color startColor = Color.white;
        public Color color => startColor;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { set => system.startColor = value.color; }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        public Vector2 offset;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint;
            if (rect == null) return true;
            Vector3 p = rect.position, s = rect.lossyScale;
            // The camera argument, pivot and rotation are ignored, unlike in Unity; only the
            // rect's position and scale are undone.
            localPoint = new Vector2((screenPoint.x - p.x) / s.x, (screenPoint.y - p.y) / s.y);
            return true;
        }
    }

    /// <summary>Loads assets from the Resources folder beside the program: a prefab "UI/X" from
    /// Resources/UI/X.json, a text asset from any file with that name.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (systemTypeInstance == typeof(TextAsset)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            if (systemTypeInstance != typeof(GameObject)) return null;
            if (!StandIn.assets.TryGetValue(path, out var prefab))
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(file));
                StandIn.assets[path] = prefab = Build(doc.RootElement, null);
            }
            return prefab;
        }

        /// <summary>
        /// Frees nothing and returns void, where Unity unloads unused assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        /// <summary>Every live object of a type, inactive ones and loaded assets included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() =>
            StandIn.roots.Concat(StandIn.assets.Values).ToArray().SelectMany(StandIn.Walk).SelectMany(g => g.components).OfType<T>().ToArray();

        // A node: {"name", "active", "pos":[x,y], "size":[w,h], "scale":[x,y], "c":[type or {"type", field: value}], "children":[node]}
        static GameObject Build(JsonElement node, Transform parent)
        {
            var go = new GameObject(node.GetProperty("name").GetString(), true, parent == null);
            if (node.TryGetProperty("active", out var act)) go.active = act.GetBoolean();
            var rt = (RectTransform)go.transform;
            if (node.TryGetProperty("pos", out var pos)) rt.localPosition = (Vector2)Convert(pos, typeof(Vector2));
            if (node.TryGetProperty("size", out var size)) rt.sizeDelta = (Vector2)Convert(size, typeof(Vector2));
            if (node.TryGetProperty("scale", out var scale)) rt.localScale = (Vector3)Convert(scale, typeof(Vector3));
            if (parent != null) { rt.parentTransform = parent; parent.children.Add(rt); }
            if (node.TryGetProperty("c", out var comps))
                foreach (var spec in comps.EnumerateArray())
                {
                    string typeName = spec.ValueKind == JsonValueKind.String ? spec.GetString() : spec.GetProperty("type").GetString();
                    var c = (Component)Activator.CreateInstance(FindType(typeName), true);
                    c.gameObject = go;
                    go.components.Add(c);
                    if (spec.ValueKind != JsonValueKind.Object) continue;
                    foreach (var p in spec.EnumerateObject().Where(p => p.Name != "type"))
                    {
                        var f = c.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        f.SetValue(c, Convert(p.Value, f.FieldType));
                    }
                }
            if (node.TryGetProperty("children", out var children))
                foreach (var child in children.EnumerateArray()) Build(child, rt);
            return go;
        }

        static Type FindType(string name) =>
            typeof(Object).Assembly.GetType("UnityEngine." + name) ?? typeof(Object).Assembly.GetType("UnityEngine.UI." + name) ??
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);

        static object Convert(JsonElement v, Type type)
        {
            if (type == typeof(string)) return v.GetString();
            if (type == typeof(Sprite)) return new Sprite(v.GetString());
            if (type == typeof(bool)) return v.GetBoolean();
            if (type == typeof(int)) return v.GetInt32();
            if (type == typeof(float)) return v.GetSingle();
            float[] n = v.EnumerateArray().Select(e => e.GetSingle()).ToArray();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 1);
            return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unlike Unity's, this has no isDone, progress or allowSceneActivation.
    /// </summary>
    public class AsyncOperation { }

    public static class SceneManager
    {
        /// <summary>At the end of the frame, the scene's objects replace all but those kept by DontDestroyOnLoad.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            // The load happens in full at the end of the current frame, not spread over later
            // frames as Unity's may be.
            StandIn.pendingScene = sceneBuildIndex;
            return new AsyncOperation();
        }
    }
}
