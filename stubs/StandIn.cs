// Stand-in for the Unity engine's player loop: what Unity does between the game's calls. The host
// (examples/Host) registers the scene builders and drives frames of a fixed 1/60 s through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        internal static int pendingScene = -1;
        static Vector2? pendingPress;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The builders of the scenes that SceneManager loads, by build index.</summary>
        public static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        /// <summary>The labels drawn with GUILayout.Label during the last frame.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Print(string text) => Console.WriteLine(text);

        /// <summary>Destroys every object and forgets all time, input and engine state: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); labels.Clear();
            pendingScene = -1; pendingPress = null;
            Time.timeScale = 1; Time.time = 0; Time.frameCount = 0;
            Input.mousePosition = Vector3.zero; Input.mouseUp = Input.escapeDown = false;
        }

        public static void LoadScene(int index)
        {
            foreach (var go in roots.Where(g => !g.keepOnLoad).ToArray()) DestroyNow(go);
            sceneBuilders[index]();
        }

        public static void PressPointer(Vector2 point) { Input.mousePosition = point; pendingPress = point; }
        public static void ReleasePointer() => Input.mouseUp = true;
        public static void PressEscape() => Input.escapeDown = true;

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            if (pendingPress.HasValue) Press(pendingPress.Value);
            pendingPress = null;

            var behaviours = Live().OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started && Runs(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started && Runs(b))) Call(b, "Update");

            foreach (var inv in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner != null) Call(inv.owner, inv.method);
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                // Any yielded value except WaitForSeconds waits just one frame here, a yielded
                // Coroutine included, whereas Unity waits for a yielded Coroutine to finish.
                if (Time.frameCount >= co.resumeFrame && Time.time + 1e-4f >= co.resumeAt && !Step(co)) coroutines.Remove(co);
            }
            foreach (var a in Live().OfType<Animator>().ToList()) a.Tick(Time.unscaledDeltaTime);

            labels.Clear();
            foreach (var b in Live().OfType<MonoBehaviour>().Where(Runs).ToList()) Call(b, "OnGUI");

            Input.mouseUp = Input.escapeDown = false;
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                LoadScene(scene);
            }
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static IEnumerable<Component> Live() =>
            roots.ToArray().SelectMany(Walk).Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray());

        /// <summary>The object and its descendants, parents first, in drawing order.</summary>
        internal static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Walk(child.gameObject)) yield return g;
        }

        internal static IEnumerable<Component> FindAll(Type type) =>
            Live().Where(c => type.IsInstanceOfType(c) && !c.destroyed);

        static void Press(Vector2 point)
        {
            var hit = roots.ToArray().SelectMany(Walk)
                .Where(g => g.activeInHierarchy && g.transform is RectTransform rt && rt.Contains(point) && g.GetComponent<IPointerDownHandler>() != null)
                .LastOrDefault();
            // Unity's event system raycasts graphics and passes the press up to the nearest parent
            // with a handler. Here only objects that carry their own IPointerDownHandler can be
            // hit, the last one in drawing order wins, and an object drawn above without a handler
            // does not block the press.
            hit?.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData { position = point, pointerPress = hit });
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
            return methods[(type, name)] = found;
        }

        internal static void Call(object target, string name)
        {
            // Unity runs a Start or other message method that returns IEnumerator as a coroutine;
            // here it is only invoked, so its body never runs.
            var m = FindMethod(target.GetType(), name);
            if (m == null) return;
            // As in Unity, an exception in one script is logged and the frame goes on.
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is Animator a) a.ResetState();
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            foreach (var g in Walk(go).Where(g => g.activeInHierarchy == now).ToList())
                for (int i = 0; i < g.components.Count; i++)
                {
                    var c = g.components[i];
                    if (now && !c.awoken) { Wake(c); continue; }
                    if (c is Animator a && now) a.ResetState();
                    if (c is Behaviour b && b.enabled) Call(c, now ? "OnEnable" : "OnDisable");
                }
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        internal static bool Step(Coroutine co)
        {
            try { if (!co.routine.MoveNext()) return false; }
            catch (Exception e) { Debug.LogError(e); return false; }
            co.resumeFrame = Time.frameCount + 1;
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            // Unity refuses to destroy a Transform component; here a Transform falls through and
            // its whole object is destroyed.
            if (obj is Component c && !(c is Transform))
            {
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = obj as GameObject ?? (obj as Transform)?.gameObject;
            if (go == null) { obj.destroyed = true; return; }
            foreach (var g in Walk(go).ToList())
                foreach (var comp in g.components.ToList())
                {
                    // Unity sends OnDisable to enabled, active behaviours before OnDestroy; here
                    // only OnDestroy is sent.
                    if (comp.awoken) Call(comp, "OnDestroy");
                    comp.destroyed = true;
                }
            foreach (var g in Walk(go).ToList()) g.destroyed = true;
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            else roots.Remove(go);
        }

        /// <summary>Copies an object tree with its components, as Instantiate does. Serialized fields
        /// (public or [SerializeField], the transforms' position, scale and size among them) are copied; references into the copied tree point at the copies,
        /// and each UnityEvent is a new, empty one.</summary>
        internal static Dictionary<Object, Object> CloneRoot(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            roots.Add(copy);
            if (copy.activeInHierarchy) ActivationChanged(copy, false);
            return map;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform, false) { active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = go;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly) continue;
                    // Unity copies only fields of types it can serialize and gives list copies of
                    // their own; here any public or marked field is copied as is, so a list or
                    // dictionary is shared with the original.
                    object v = f.GetValue(src);
                    // Unity's Instantiate keeps an event's persistent listeners, which this drops.
                    if (v is Events.UnityEventBase) v = Activator.CreateInstance(v.GetType());
                    else if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    f.SetValue(dst, v);
                }
        }
    }
}
