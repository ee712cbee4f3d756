// Stand-in for the Unity player loop: the objects of the loaded scenes, the frame (Start, Update,
// coroutines, invokes, animation and contacts, deferred destroys), scene loading through the
// builders the host registers, and the messages Unity sends by name. One frame is 1/30 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool Loading;
        internal static bool BuildingAsset;
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int frame;

        /// <summary>True when the last frame ended by loading a scene (its objects have not run Start yet).</summary>
        public static bool LoadedInLastFrame { get; private set; }

        /// <summary>The scenes in build order, and what builds each one (the host's scene builders).</summary>
        public static readonly List<string> Scenes = new List<string>();
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static string loadedName = string.Empty;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        /// <summary>Builds objects that are prefabs (assets): they get no life cycle until instantiated.</summary>
        public static void BuildAsset(Action build)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { build(); } finally { BuildingAsset = was; }
        }

        internal static void Register(Component c)
        {
            if (Loading && !c.go.asset) pendingAwake.Add(c);
        }

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            List<GameObject> r = new List<GameObject>();
            foreach (GameObject g in roots.ToArray()) Walk(g.transform, r, includeInactive);
            return r;
        }

        static void Walk(Transform t, List<GameObject> r, bool includeInactive)
        {
            GameObject g = t.gameObject;
            if (g.destroyed || g.asset) return;
            if (!includeInactive && !g.activeSelf) return;
            r.Add(g);
            foreach (Transform c in t.children.ToArray()) Walk(c, r, includeInactive);
        }

        internal static IEnumerable<Component> AllComponents(bool includeInactive)
        {
            foreach (GameObject g in AllObjects(includeInactive))
                foreach (Component c in g.components.ToArray())
                    if (c.IsAlive) yield return c;
        }

        internal static List<GameObject> ActiveSubtree(GameObject g)
        {
            List<GameObject> r = new List<GameObject>();
            if (g.activeInHierarchy) Walk(g.transform, r, false);
            return r;
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            string key = t.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                foreach (MethodInfo mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a method by name, as Unity does for its messages; an exception is logged and the frame goes on.</summary>
        internal static bool Call(Component target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                LogException(e);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            string where = e.StackTrace == null ? string.Empty : e.StackTrace.Split('\n')[0].Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where);
        }

        internal static bool Send(GameObject g, string name, object arg, bool requireReceiver)
        {
            bool any = false;
            if (g.activeInHierarchy)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour && c.IsAlive) any |= Call(c, name, arg);
            if (!any && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
            return any;
        }

        /// <summary>Sends a life-cycle message (OnApplicationQuit, OnApplicationFocus, ...) to every active behaviour.</summary>
        public static void Broadcast(string name, object arg = null)
        {
            foreach (Component c in AllComponents(false))
                if (c is MonoBehaviour mb && mb.awoken && c.gameObject.activeInHierarchy) Call(c, name, arg);
        }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken && c.IsAlive && c.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            routines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.resumeAt = float.MaxValue;
            co.waitFor = null;
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { LogException(ex); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object cur = e.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                // Any yielded value other than a nested enumerator, a WaitForSeconds or a
                // coroutine falls to the branch below and resumes on the next frame; in Unity a
                // yielded WaitForEndOfFrame resumes at the end of the same frame.
                if (cur is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (cur is Coroutine other) co.waitFor = other;
                else co.resumeAt = -1;
                co.resumeFrame = frame + 1;
                return;
            }
            co.owner.coroutines.Remove(co);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && i.method == method);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
                // Only OnDestroy is sent here; Unity first sends OnDisable to each enabled
                // behaviour of an active object it destroys, which this stub never does.
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
                g.destroyed = true;
                if (g.transform.parentTr != null) g.transform.parentTr.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken) Call(mb, "OnDestroy", null);
                    mb.StopAllCoroutines();
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>Application.LoadLevel and LoadLevelAdditive: done at the end of the frame.</summary>
        internal static void RequestLoad(string scene, bool additive)
        {
            loads.Add(new KeyValuePair<string, bool>(scene, additive));
        }

        /// <summary>Loads a scene now: the host's start, and the end of a frame that asked for one.</summary>
        public static void LoadNow(string scene, bool additive)
        {
            if (!Builders.ContainsKey(scene))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (!additive)
            {
                foreach (GameObject g in roots.ToArray())
                    if (!g.keep && !g.asset) DestroyNow(g);
                invokes.RemoveAll(i => !i.target.IsAlive);
                loadedName = scene;
            }
            Loading = true;
            pendingAwake.Clear();
            try { Builders[scene](); }
            finally { Loading = false; }
            foreach (Component c in pendingAwake.ToArray()) Awaken(c);
            pendingAwake.Clear();
            if (!additive) Broadcast("OnLevelWasLoaded", Scenes.IndexOf(scene));
        }

        /// <summary>Runs one frame of 1/30 s.</summary>
        public static void Frame()
        {
            frame++;
            Time.Advance();
            Input.BeginFrame();

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (Component c in AllComponents(false))
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) live.Add(mb);
            foreach (MonoBehaviour mb in live)
                if (!mb.started && mb.IsAlive && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            foreach (MonoBehaviour mb in live)
                if (mb.started && mb.IsAlive && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update", null);

            foreach (Invocation i in invokes.ToArray())
            {
                if (!i.target.IsAlive) { invokes.Remove(i); continue; }
                if (Time.time + 1e-5f < i.due) continue;
                invokes.Remove(i);
                Call(i.target, i.method, null);
            }
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done || !co.owner.IsAlive) { co.done = true; routines.Remove(co); continue; }
                if (co.resumeFrame > frame) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (co.resumeAt > Time.time + 1e-5f) continue;
                Step(co);
                if (co.done) routines.Remove(co);
            }

            // Physics.Step runs after Update, invokes and coroutines, whereas Unity runs its
            // physics step and its collision and trigger messages before Update in each frame.
            Physics.Step();

            foreach (KeyValuePair<float, Object> d in destroys.ToArray())
                if (d.Key <= Time.time + 1e-5f) { destroys.Remove(d); DestroyNow(d.Value); }

            LoadedInLastFrame = loads.Count > 0;
            while (loads.Count > 0)
            {
                KeyValuePair<string, bool> l = loads[0];
                loads.RemoveAt(0);
                LoadNow(l.Key, l.Value);
            }
        }

        /// <summary>Object.Instantiate: clones a game object tree; references inside the tree point at the clones.</summary>
        internal static Object Clone(Object original)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // An object that is neither a game object nor a component comes back as the same
            // instance, whereas Unity's Instantiate returns a new copy of it.
            if (src == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = Loading, wasAsset = BuildingAsset;
            Loading = true;
            BuildingAsset = false;
            pendingAwake.Clear();
            GameObject copy;
            try { copy = CloneTree(src, null, map); }
            finally { Loading = wasLoading; BuildingAsset = wasAsset; }
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            copy.name = src.name + "(Clone)";
            if (!wasLoading)
            {
                foreach (Component c in pendingAwake.ToArray()) Awaken(c);
                pendingAwake.Clear();
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g;
            if (src.transform is RectTransform rt)
            {
                RectTransform nt = g.AddComponent<RectTransform>();
                nt.sizeDelta = rt.sizeDelta;
            }
            map[src.transform] = g.transform;
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)MemberwiseCloneOf(c);
                n.destroyed = false;
                if (n is UI.Button b) b.onClick = new UI.Button.ButtonClickedEvent();
                if (n is MonoBehaviour mb)
                {
                    mb.awoken = false;
                    mb.started = false;
                    typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mb, new List<Coroutine>());
                }
                g.Attach(n);
                Register(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children) CloneTree(ch.gameObject, g.transform, map);
            return g;
        }

        static object MemberwiseCloneOf(object o)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Only fields that hold an Object, or an array whose element type is Object, are
            // remapped or copied. After MemberwiseClone, a List or other collection field, and an
            // array of any other element type, stays shared between the original and the clone.
            // Unity instead gives the clone its own copy of a serialized list.
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) copy.SetValue(ne, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
