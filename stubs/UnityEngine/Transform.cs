// Stand-in for Unity: Transform and RectTransform (position, scale and the hierarchy, no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _par;
        internal List<Transform> _kids = new List<Transform>();
        Vector3 _loc;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _par; } }
        public int childCount { get { return _kids.Count; } }
        public Transform GetChild(int _i) { return _kids[_i]; }
        // a copy of the children, so destroying them while enumerating is safe
        public IEnumerator GetEnumerator() { return _kids.ToArray().GetEnumerator(); }

        public virtual Vector3 localPosition { get { return _loc; } set { _loc = value; } }
        /// <summary>
        /// lossyScale is private in this stub, while Unity exposes it publicly.
        /// </summary>
        Vector3 lossyScale
        {
            get
            {
                Vector3 _s = _par == null ? Vector3.one : _par.lossyScale;
                return new Vector3(_s.x * localScale.x, _s.y * localScale.y, _s.z * localScale.z);
            }
        }
        /// <summary>
        /// World position is the parent position plus the parent's lossy scale times the local
        /// position, with no rotation, unlike Unity, which also applies parent rotation.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (_par == null) { return localPosition; }
                Vector3 _p = _par.position, _s = _par.lossyScale, _l = localPosition;
                return new Vector3(_p.x + _s.x * _l.x, _p.y + _s.y * _l.y, _p.z + _s.z * _l.z);
            }
            set
            {
                if (_par == null) { localPosition = value; return; }
                Vector3 _p = _par.position, _s = _par.lossyScale;
                localPosition = new Vector3(Div(value.x - _p.x, _s.x), Div(value.y - _p.y, _s.y), Div(value.z - _p.z, _s.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public void SetParent(Transform _p) { SetParent(_p, true); }
        public void SetParent(Transform _p, bool worldPositionStays)
        {
            Vector3 _w = position;
            bool _was = gameObject.activeInHierarchy;
            if (_par != null) { _par._kids.Remove(this); }
            else { GameObject._roots.Remove(gameObject); }
            _par = _p;
            if (_p != null) { _p._kids.Add(this); }
            else { GameObject._roots.Add(gameObject); }
            if (worldPositionStays) { position = _w; }
            if (!_was && gameObject.activeInHierarchy) { gameObject.Wake(); }
        }

        internal override void CopyFrom(Component _c)
        {
            Transform _t = (Transform)_c;
            _loc = _t._loc;
            localScale = _t.localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect { get { return new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Component _c)
        {
            base.CopyFrom(_c);
            sizeDelta = ((RectTransform)_c).sizeDelta;
        }
    }
}
