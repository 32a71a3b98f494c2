// Stand-in for Unity: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool _dead;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool _an = (object)a == null || a._dead, _bn = (object)b == null || b._dead;
            if (_an || _bn) { return _an && _bn; }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object _o ? this == _o : o == null && _dead; }
        public override int GetHashCode() { return base.GetHashCode(); }

        // copies the object with its children and components; references inside the copy point at the copy
        public static GameObject Instantiate(GameObject _org, Transform _par)
        {
            // The copy keeps the original's name, where Unity appends "(Clone)", and every
            // instance field is copied, not only the serialized ones as in Unity.
            Dictionary<Object, Object> _map = new Dictionary<Object, Object>();
            GameObject _g = _org.Copy(_map, _par);
            foreach (Object _o in _map.Values) { if (_o is Component _c) { _c.Remap(_map); } }
            if (_g.activeInHierarchy) { _g.Wake(); }
            return _g;
        }
        public static T Instantiate<T>(T _org, Transform _par) where T : Component
        {
            GameObject _g = Instantiate(_org.gameObject, _par);
            int _i = _org.gameObject._comps.IndexOf(_org);
            return (T)_g._comps[_i];
        }
        /// <summary>
        /// Destruction here is immediate and OnDestroy is never called; Unity destroys at the end
        /// of the current frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object _o)
        {
            if (_o == null) { return; }
            if (_o is GameObject _g) { _g.Kill(); }
            else if (_o is Component _c && !(_c is Transform)) { _c._dead = true; _c.gameObject._comps.Remove(_c); }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> _roots = new List<GameObject>();
        internal List<Component> _comps = new List<Component>();
        bool _active = true;

        public Transform transform { get; private set; }
        public string tag = "Untagged";

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform._go = this;
            _comps.Add(transform);
            _roots.Add(this);
        }
        GameObject() { }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return !_dead && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>
        /// Only Awake is raised here; Unity also calls OnEnable and OnDisable as the active state
        /// in the hierarchy changes.
        /// </summary>
        public void SetActive(bool _b)
        {
            bool _was = activeInHierarchy;
            _active = _b;
            if (!_was && activeInHierarchy) { Wake(); }
        }
        // Awake for every behaviour that is active in the hierarchy and not yet awake
        internal void Wake()
        {
            if (!activeInHierarchy) { return; }
            foreach (Component _c in _comps.ToArray()) { if (_c is MonoBehaviour _m) { _m.Wake(); } }
            foreach (Transform _t in transform) { _t.gameObject.Wake(); }
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component _c in _comps) { if (_c is T _t) { return _t; } }
            return null;
        }
        public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }
        Component Add(Type _t)
        {
            Component _c = (Component)Activator.CreateInstance(_t);
            _c._go = this;
            _comps.Add(_c);
            if (_c is MonoBehaviour _m && activeInHierarchy) { _m.Wake(); }
            return _c;
        }

        /// <summary>
        /// An unknown tag gives null here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindWithTag(string _tag)
        {
            foreach (GameObject _g in _roots.ToArray())
            {
                GameObject _f = _g.Find(_tag);
                if (_f != null) { return _f; }
            }
            return null;
        }
        GameObject Find(string _tag)
        {
            if (!activeInHierarchy) { return null; }
            if (tag == _tag) { return this; }
            foreach (Transform _t in transform)
            {
                GameObject _f = _t.gameObject.Find(_tag);
                if (_f != null) { return _f; }
            }
            return null;
        }

        internal GameObject Copy(Dictionary<Object, Object> _map, Transform _par)
        {
            GameObject _g = new GameObject();
            _g.name = name; _g.tag = tag; _g._active = _active;
            _map[this] = _g;
            foreach (Component _c in _comps)
            {
                Component _n = (Component)Activator.CreateInstance(_c.GetType());
                _n._go = _g;
                _n.CopyFrom(_c);
                _g._comps.Add(_n);
                _map[_c] = _n;
                if (_n is Transform _t) { _g.transform = _t; }
            }
            _g.transform._par = _par;
            if (_par != null) { _par._kids.Add(_g.transform); }
            else { _roots.Add(_g); }
            foreach (Transform _k in transform._kids) { _k.gameObject.Copy(_map, _g.transform); }
            return _g;
        }
        internal void Kill()
        {
            if (_dead) { return; }
            foreach (Transform _t in transform) { _t.gameObject.Kill(); }
            _dead = true;
            foreach (Component _c in _comps) { _c._dead = true; }
            if (transform.parent != null) { transform.parent._kids.Remove(transform); }
            _roots.Remove(this);
            Loop._invokes.RemoveAll(_i => ReferenceEquals(_i._m._go, this));
        }
    }

    public class Component : Object
    {
        internal GameObject _go;
        public GameObject gameObject { get { return _go; } }
        public Transform transform { get { return _go.transform; } }
        public override string name { get { return _go.name; } set { _go.name = value; } }
        public T GetComponent<T>() where T : class { return _go.GetComponent<T>(); }

        static IEnumerable<FieldInfo> Fields(Type _t)
        {
            for (; _t != typeof(Component) && _t != null; _t = _t.BaseType)
            {
                foreach (FieldInfo _f in _t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) { yield return _f; }
            }
        }
        internal virtual void CopyFrom(Component _c)
        {
            foreach (FieldInfo _f in Fields(GetType()))
            {
                object _v = _f.GetValue(_c);
                if (_v is Array _a) { _v = _a.Clone(); }
                _f.SetValue(this, _v);
            }
        }
        // references to the copied objects point at the copies
        internal void Remap(Dictionary<Object, Object> _map)
        {
            foreach (FieldInfo _f in Fields(GetType()))
            {
                object _v = _f.GetValue(this);
                if (_v is Object _o && !(_f.DeclaringType == typeof(Transform)) && _map.TryGetValue(_o, out Object _n)) { _f.SetValue(this, _n); }
                else if (_v is Object[] _a)
                {
                    for (int _i = 0; _i < _a.Length; _i++) { if (_a[_i] != null && _map.TryGetValue(_a[_i], out Object _m)) { _a[_i] = _m; } }
                }
            }
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awake, _started;

        internal void Call(string _name)
        {
            MethodInfo _m = GetType().GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // as in the engine, an exception is logged and the frame goes on
            try { if (_m != null) { _m.Invoke(this, null); } }
            catch (TargetInvocationException _e) { Console.Error.WriteLine(_e.InnerException); }
        }
        internal void Wake()
        {
            if (_awake || _dead) { return; }
            _awake = true;
            Call("Awake");
        }
        internal override void CopyFrom(Component _c)
        {
            base.CopyFrom(_c);
            _awake = false; _started = false;
        }

        public void Invoke(string methodName, float time)
        {
            Loop._invokes.Add(new Loop.invoke { _m = this, _name = methodName, _time = Time.time + time, _ord = Loop._count++ });
        }
        public void CancelInvoke(string methodName)
        {
            Loop._invokes.RemoveAll(_i => _i._m == this && _i._name == methodName);
        }
    }
}
