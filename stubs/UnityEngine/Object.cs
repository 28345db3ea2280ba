// Stand-in for the Unity engine's object model: UnityEngine.Object (with Unity's "destroyed equals null"),
// GameObject (a registry of live objects with a name, an active flag and components), Component and
// MonoBehaviour (messages and Invoke by name). Own code, written from the game's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;
        string m_name = "";

        // A component's name is its object's.
        public string name
        {
            get { Component c = this as Component; return c != null && c.m_gameObject != null ? c.m_gameObject.name : m_name; }
            set { Component c = this as Component; if (c != null && c.m_gameObject != null) c.m_gameObject.name = value; else m_name = value; }
        }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !Dead(o); }

        public override bool Equals(object o)
        {
            if (o != null && !(o is Object)) return false;
            return this == (Object)o;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        // A copy of a GameObject with its children and components, or of a component's GameObject.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (Dead(original)) throw new ArgumentException("The thing you want to instantiate is null.");
            Component comp = original as Component;
            GameObject go = comp != null ? comp.gameObject : original as GameObject;
            if (go == null) return (Object)original.MemberwiseClone();
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = go.CloneTree(null, map);
            copy.name = go.name + "(Clone)";
            copy.dialog = go.dialog;
            copy.opened = ++GameObject.openings;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Awaken();
            return comp != null ? (Object)map[comp] : copy;
        }

        // Destroyed at the end of the frame, as Unity does.
        public static void Destroy(Object obj) { EngineHost.DestroyLater(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (Dead(obj)) return;
            GameObject go = obj as GameObject;
            if (go != null) go.DestroyTree();
            else if (obj is Component) ((Component)obj).Remove();
            else obj.destroyed = true;
        }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            Component comp = obj as Component;
            GameObject go = comp != null ? comp.gameObject : obj as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool placeholder, asset, dialog;
        internal int opened;
        internal static int openings;
        bool m_active = true;
        Transform m_transform;

        public GameObject() : this("New Game Object", false, true) { }

        internal GameObject(string objName, bool isPlaceholder, bool register)
        {
            name = objName;
            placeholder = isPlaceholder;
            m_transform = new Transform();
            Attach(m_transform);
            if (register) lock (live) live.Add(this);
        }

        // A blank prefab standing for a missing asset: not in the scene, so neither found nor updated.
        internal static GameObject Prefab(string prefabName)
        {
            GameObject prefab = new GameObject(prefabName, true, false);
            prefab.asset = true;
            return prefab;
        }

        internal void AddPlaceholderChild() { AddPlaceholderChild(""); }

        internal GameObject AddPlaceholderChild(string childName)
        {
            GameObject child = new GameObject(childName, true, !asset);
            child.asset = asset;
            child.m_active = m_active;
            child.transform.CopyLocal(new Transform(), transform);
            return child;
        }

        internal static GameObject[] Live() { lock (live) return live.ToArray(); }

        // A dialog prefab's buttons: a blank child for each handler of the scene's scripts that is
        // named after the dialog (the game names a button's handler like the button, "G5_" and the
        // dialog's name, which may be written in camel case: G5_dunStart_ui_bt_ok on G5_dun_start, or
        // after "adv" for the adventure's own controls: G5_adv_play_ui_bt_timeup_Stop on G5_play),
        // unless an object of that name is already in the scene.
        internal void AddButtons()
        {
            List<string> names = new List<string>();
            string dialogName = Letters(name);
            foreach (GameObject go in Live())
                if (go.m_active)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour)
                            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                                if (m.Name.StartsWith("G5_") && m.Name != name
                                    && (Letters(m.Name).StartsWith(dialogName) || Letters(m.Name).StartsWith("adv" + dialogName))
                                    && m.GetParameters().Length == 0 && !names.Contains(m.Name)) names.Add(m.Name);
            foreach (GameObject go in Live()) names.Remove(go.name);
            foreach (string button in names) AddPlaceholderChild(button);
        }

        // The name without "G5_", in lower-case letters only.
        static string Letters(string s)
        {
            string letters = "";
            foreach (char c in s.StartsWith("G5_") ? s.Substring(3) : s)
                if (char.IsLetter(c)) letters += char.ToLowerInvariant(c);
            return letters;
        }

        // Active, and so are all its parents.
        internal bool Shown
        {
            get { return m_active && (transform.parentTransform == null || transform.parentTransform.gameObject.Shown); }
        }

        // The dialog that a placeholder of that name belongs to: the dialog whose name begins it,
        // else the shown dialog opened last; null where none is open.
        static GameObject OpenDialog(string name)
        {
            GameObject best = null;
            foreach (GameObject go in Live())
                if (go.dialog && name.StartsWith(go.name) && (best == null || go.name.Length > best.name.Length)) best = go;
            if (best != null) return best;
            foreach (GameObject go in Live())
                if (go.dialog && go.Shown && (best == null || go.opened > best.opened)) best = go;
            return best;
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public bool active
        {
            get { return m_active; }
            set { m_active = value; if (value) Awaken(); }
        }

        public void SetActiveRecursively(bool state)
        {
            m_active = state;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
            if (state) Awaken();
        }

        // The live, active object of that name; null where it is inactive; where no object of that
        // name exists, a placeholder standing for the missing scene's or dialog's object (but none
        // for Unity's default name, which only objects made with new GameObject() bear, nor for the
        // names the game gives its own objects, EngineHost.RunTimeNames). A
        // placeholder found while a dialog is open is that dialog's child, so it goes when the
        // dialog is hidden or destroyed.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool inactive = false;
            GameObject doomed = null;
            lock (live)
            {
                foreach (GameObject go in live)
                {
                    if (go.name != name) continue;
                    // One destroyed this frame is found only when no other of that name is there.
                    if (go.m_active && EngineHost.IsDestroyedLater(go)) { if (doomed == null) doomed = go; continue; }
                    if (go.m_active) return go;
                    inactive = true;
                }
            }
            if (doomed != null) return doomed;
            if (inactive || name == "New Game Object") return null;
            foreach (string runTime in EngineHost.RunTimeNames)
                if (name.StartsWith(runTime)) return null;
            GameObject made = new GameObject(name, true, true);
            GameObject owner = OpenDialog(name);
            if (owner != null) made.transform.CopyLocal(made.transform, owner.transform);
            return made;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        // The component of that type the object holds, without adding one.
        internal Component Existing(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        // The first script of an active object that has a method of that name.
        internal static MonoBehaviour FindScript(string method, int argCount)
        {
            foreach (GameObject go in Live())
                if (go.m_active)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour && c.HasMethod(method, argCount)) return (MonoBehaviour)c;
            return null;
        }

        // The object's component of that type. Where it has none, one is added, as the missing scene or
        // prefab would have held it: an interface or abstract type gets the first class of its assembly
        // that fits, and a component of a base class of the new one (a UIButton where a UIListButton is
        // asked for) is replaced by it, with its field values.
        public Component GetComponent(Type type)
        {
            Component found = Existing(type);
            if (found != null) return found;
            Type concrete = type;
            if (type.IsAbstract)
            {
                concrete = null;
                foreach (Type t in type.Assembly.GetTypes())
                    if (!t.IsAbstract && type.IsAssignableFrom(t) && typeof(Component).IsAssignableFrom(t)) { concrete = t; break; }
                if (concrete == null) return null;
            }
            Component base_ = null;
            foreach (Component c in components)
                if (!(c is Transform) && c.GetType().IsAssignableFrom(concrete)) base_ = c;
            Component added = AddComponent(concrete);
            if (base_ != null)
            {
                CopyFields(base_, added, new Dictionary<object, object>());
                components.Remove(added);
                components[components.IndexOf(base_)] = added;
                base_.destroyed = true;
            }
            return added;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (m_active && !asset) c.Awaken();
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            components.Add(c);
        }

        internal void Awaken()
        {
            if (!m_active || asset) return;
            foreach (Component c in components.ToArray()) c.Awaken();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Awaken();
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            if (transform.parentTransform != null) transform.parentTransform.children.Remove(transform);
            lock (live) live.Remove(this);
        }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(name, placeholder, true);
            copy.m_active = m_active;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyLocal(transform, parent);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
            if (parent == null)
                foreach (KeyValuePair<object, object> pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            return copy;
        }

        // Field values are copied (arrays as new arrays); references to objects inside the copied tree
        // point at their copies.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Mapped(f.GetValue(from), map));
        }

        static object Mapped(object v, Dictionary<object, object> map)
        {
            object mapped;
            if (v == null) return null;
            if (map.TryGetValue(v, out mapped)) return mapped;
            Array a = v as Array;
            if (a == null) return v;
            Array copy = (Array)a.Clone();
            if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                for (int i = 0; i < a.Length; i++) copy.SetValue(Mapped(a.GetValue(i), map), i);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        bool awoken, started;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }

        public T GetComponent<T>() where T : Component { return m_gameObject == null ? null : m_gameObject.GetComponent<T>(); }

        // By type name, as the scene's script names its components.
        public Component GetComponent(string type)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(type);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return m_gameObject.GetComponent(t);
            }
            return null;
        }

        internal void Awaken()
        {
            if (awoken) return;
            awoken = true;
            SendMessage("Awake");
        }

        internal void Remove()
        {
            destroyed = true;
            if (m_gameObject != null) m_gameObject.components.Remove(this);
        }

        internal bool NeedsStart()
        {
            if (started || !awoken) return false;
            started = true;
            return true;
        }

        internal bool Started { get { return started; } }

        // Calls a method of this object by name, public or private, declared here or in a base class.
        internal void SendMessage(string method, params object[] args)
        {
            MethodInfo m = Method(GetType(), method, args.Length);
            if (m == null) return;
            try { m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal bool HasMethod(string method, int argCount) { return Method(GetType(), method, argCount) != null; }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static MethodInfo Method(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo found;
            lock (methods)
            {
                if (methods.TryGetValue(key, out found)) return found;
                for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
                methods[key] = found;
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        // Calls the method of that name on this script after delay seconds of game time.
        public void Invoke(string methodName, float time)
        {
            EngineHost.Schedule(this, methodName, time);
        }
    }
}
