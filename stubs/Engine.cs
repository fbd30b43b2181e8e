// Stand-in for the Unity engine's player loop (messages, Invoke, coroutines, Instantiate, Destroy, 2D and 3D
// trigger physics). The host drives it with Engine.Frame() or Engine.Run(seconds). Not the game's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Length of one frame in seconds before Time.timeScale.</summary>
        public static float FrameLength = 1f / 60f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly HashSet<(Component, Component)> contacts = new HashSet<(Component, Component)>();
        static long frame;
        static float fixedTimer;
        static bool inFrame;
        static string sceneToLoad;

        internal class Invocation { public MonoBehaviour target; public string method; public float time; }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            frame++;
            float dt = FrameLength * Time.timeScale;
            Time.time += dt;
            fixedTimer += dt;
            RunStarts();
            while (Time.timeScale > 0 && fixedTimer >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTimer -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours()) if (b.started) Send(b, "FixedUpdate");
                PhysicsStep();
            }
            Time.deltaTime = dt;
            RunStarts();
            // Per frame this loop sends only Start, FixedUpdate and Update; LateUpdate and the
            // other per-frame messages Unity sends are never called here.
            foreach (MonoBehaviour b in Behaviours()) if (b.started) Send(b, "Update");
            foreach (Invocation i in invokes.FindAll(i => i.time <= Time.time))
            {
                if (!invokes.Remove(i)) continue;
                MethodInfo m = Message(i.target.GetType(), i.method, 0);
                if (m == null) Debug.Log("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.target, m);
            }
            foreach (Coroutine co in coroutines.ToArray())
                if (coroutines.Contains(co) && (co.resumeFrame > 0 ? frame >= co.resumeFrame : Time.time >= co.resumeTime) && !Advance(co))
                    coroutines.Remove(co);
            foreach (var d in destroys.FindAll(d => d.time <= Time.time))
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            inFrame = false;
            if (sceneToLoad != null) { string s = sceneToLoad; sceneToLoad = null; LoadScene(s); }
        }

        internal static void LoadScene(string name)
        {
            if (inFrame) { sceneToLoad = name; return; }
            var all = new List<GameObject>();
            foreach (GameObject r in roots) Tree(r, all);
            foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
            roots.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); contacts.Clear();
            SceneManagement.SceneManager.scenes[name]();
        }

        static void Tree(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform c in g.transform.children) Tree(c.gameObject, into);
        }

        /// <summary>Every active object of the running scene, parents before children.</summary>
        public static List<GameObject> Objects()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Active(r, list);
            return list;
        }
        static void Active(GameObject g, List<GameObject> into)
        {
            if (!g.activeSelf || g.destroyed) return;
            into.Add(g);
            foreach (Transform c in g.transform.children) Active(c.gameObject, into);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in Objects())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b && b.enabled) list.Add(b);
            return list;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy || !roots.Contains(Root(g))) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
            foreach (Transform t in g.transform.children.ToArray()) AwakeTree(t.gameObject);
        }
        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        internal static void StopCoroutines(GameObject g) => coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);

        internal static bool Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); return false; }
            if (!more) return false;
            // Any yielded value other than WaitForSeconds, including null, another coroutine or
            // WaitForFixedUpdate, resumes on the next frame here, whereas Unity makes a yielded
            // coroutine wait until that coroutine finishes and WaitForFixedUpdate wait for the
            // fixed step.
            if (co.routine.Current is WaitForSeconds w) { co.resumeFrame = 0; co.resumeTime = Time.time + w.seconds; }
            else co.resumeFrame = frame + 1;
            return true;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Message(Type type, string name, int args)
        {
            if (messages.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
            return messages[(type, name, args)] = found;
        }

        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Message(b.GetType(), name, arg == null ? 0 : 1);
            if (m != null) Call(b, m, arg);
        }

        static void Call(MonoBehaviour b, MethodInfo m, object arg = null)
        {
            try { m.Invoke(b, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void SendToObject(GameObject g, string name, object arg)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.destroyed) Send(b, name, arg);
        }

        // ---- Destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component comp)
            {
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                // Destroying a single component sends it no OnDestroy here, unlike Unity, which
                // calls OnDestroy on a MonoBehaviour that is destroyed on its own; only the
                // whole-object path below sends it.
                if (comp is MonoBehaviour mb) Forget(mb);
                return;
            }
            var go = (GameObject)obj;
            var all = new List<GameObject>();
            Tree(go, all);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
            foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            foreach (GameObject g in all)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b) { if (b.awoken) Send(b, "OnDestroy"); Forget(b); }
        }

        static void Forget(MonoBehaviour b)
        {
            invokes.RemoveAll(i => i.target == (object)b);
            coroutines.RemoveAll(co => co.owner == (object)b);
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            roots.Add(copy);
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, activeSelfValue = source.activeSelf };
            if (source.transform is RectTransform) copy.SetTransform(new RectTransform());
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) { copy.transform.parent = parent; parent.children.Add(copy.transform); }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Unity serialises public fields and [SerializeField] ones of serialisable types.
        static readonly Dictionary<Type, List<FieldInfo>> serialized = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> SerializedFields(Type type)
        {
            if (serialized.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && Serializable(f.FieldType))
                        list.Add(f);
            return serialized[type] = list;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map)
        {
            if (v == null)
            {
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(type) : null;
            }
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (v is string || type.IsValueType) return v;
            if (v is Array a)
            {
                Type e = type.GetElementType();
                Array copy = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), e, map), i);
                return copy;
            }
            if (v is IList l)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in l) copy.Add(CopyValue(item, type.GetGenericArguments()[0], map));
                return copy;
            }
            object obj = Activator.CreateInstance(v.GetType());
            CopyFields(v, obj, map);
            return obj;
        }

        // ---- physics: boxes, enter and exit messages after each fixed step ----
        static void PhysicsStep()
        {
            List<GameObject> active = Objects();
            var colliders = new List<Behaviour>();
            foreach (GameObject g in active)
                foreach (Component c in g.components)
                {
                    if (c is Rigidbody2D rb) rb.Step();
                    if ((c is Collider2D || c is Collider) && ((Behaviour)c).enabled) colliders.Add((Behaviour)c);
                }
            var present = new HashSet<Component>(colliders);
            contacts.RemoveWhere(p => !present.Contains(p.Item1) || !present.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Behaviour a = colliders[i], b = colliders[j];
                    if (a is Collider2D != b is Collider2D || Root(a.gameObject) == Root(b.gameObject)) continue;
                    var key = a.id < b.id ? (a, b) : (b, a);
                    bool touching = Overlap(a, b), was = contacts.Contains(key);
                    if (touching == was) continue;
                    if (touching) contacts.Add(key); else contacts.Remove(key);
                    if (a.destroyed || b.destroyed) continue;
                    bool trigger = a is Collider2D ? ((Collider2D)a).isTrigger || ((Collider2D)b).isTrigger : ((Collider)a).isTrigger || ((Collider)b).isTrigger;
                    string suffix = a is Collider2D ? "2D" : "";
                    // No Rigidbody2D or Rigidbody is needed for these messages here, whereas Unity
                    // sends trigger and collision events only when one of the pair has a
                    // rigidbody; OnTriggerStay is never sent, only enter and exit on a change.
                    if (trigger)
                    {
                        string message = (touching ? "OnTriggerEnter" : "OnTriggerExit") + suffix;
                        SendToObject(a.gameObject, message, b);
                        SendToObject(b.gameObject, message, a);
                    }
                    else if (touching && a is Collider2D)
                    {
                        // Solid 2D contacts only send OnCollisionEnter2D: the bodies are not
                        // pushed apart, and no OnCollisionStay2D, OnCollisionExit2D or 3D
                        // collision message is sent, all of which Unity does.
                        SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
                        SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
                    }
                }
        }

        static bool Overlap(Behaviour a, Behaviour b)
        {
            Bounds(a, out Vector3 ca, out Vector3 ha);
            Bounds(b, out Vector3 cb, out Vector3 hb);
            bool flat = a is Collider2D;
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && (flat || Math.Abs(ca.z - cb.z) < ha.z + hb.z);
        }

        /// <summary>
        /// Every collider, a PolygonCollider2D included, is treated as a box aligned to the world
        /// axes, and the object's rotation is ignored; Unity uses the collider's real shape and
        /// rotation.
        /// </summary>
        static void Bounds(Behaviour c, out Vector3 center, out Vector3 half)
        {
            Vector3 s = c.transform.lossyScale, size, offset;
            if (c is Collider2D c2) { size = c2.size; offset = c2.offset; }
            else { size = ((Collider)c).size; offset = ((Collider)c).center; }
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            center = c.transform.position + Vector3.Scale(offset, s);
            half = Vector3.Scale(size, s) / 2;
        }
    }
}
