// Stand-in for Unity: the engine's frame loop, Time and the pending Invokes.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Loop
    {
        internal class invoke
        {
            public MonoBehaviour _m;
            public string _name;
            public float _time;
            public int _ord;
        }
        internal static List<invoke> _invokes = new List<invoke>();
        internal static int _count;

        // one frame of _dt seconds: Start, FixedUpdate and Update in scene order, then the due Invokes
        public static void Frame(float _dt)
        {
            Time.deltaTime = _dt;
            Time.time += _dt;
            List<MonoBehaviour> _list = new List<MonoBehaviour>();
            foreach (GameObject _g in GameObject._roots.ToArray()) { Collect(_g, _list); }
            foreach (MonoBehaviour _m in _list)
            {
                if (_m._started || !_m.gameObject.activeInHierarchy) { continue; }
                _m._started = true;
                _m.Call("Start");
            }
            // FixedUpdate runs exactly once per frame here, while Unity runs it on its fixed
            // timestep, zero or more times a frame; LateUpdate is never called.
            foreach (string _name in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour _m in _list)
                {
                    if (!_m._started || _m._dead || !_m.gameObject.activeInHierarchy) { continue; }
                    _m.Call(_name);
                }
            }
            List<invoke> _due = _invokes.FindAll(_i => _i._time <= Time.time);
            _due.Sort((a, b) => a._time != b._time ? a._time.CompareTo(b._time) : a._ord.CompareTo(b._ord));
            foreach (invoke _i in _due)
            {
                if (!_invokes.Remove(_i) || _i._m._dead) { continue; }
                _i._m.Call(_i._name);
            }
            Input.Next();
        }
        static void Collect(GameObject _g, List<MonoBehaviour> _list)
        {
            if (!_g.activeSelf) { return; }
            foreach (Component _c in _g._comps) { if (_c is MonoBehaviour _m) { _list.Add(_m); } }
            foreach (Transform _t in _g.transform) { Collect(_t.gameObject, _list); }
        }

        // an empty scene, for a host that builds another one
        public static void Clear()
        {
            GameObject._roots.Clear();
            _invokes.Clear();
            Time.time = 0;
            Input.Clear();
            Application.quit = false;
            AudioSource.played.Clear();
        }
    }
}
