// Stand-in for Unity: Camera, sound, sprites, materials, text assets and the inspector attributes. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public Vector3 ScreenToViewportPoint(Vector3 _p)
        {
            return new Vector3((_p.x / Screen.width - rect.x) / rect.width, (_p.y / Screen.height - rect.y) / rect.height, _p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 _p)
        {
            Vector3 _v = ScreenToViewportPoint(_p);
            // The camera is always treated as orthographic and unrotated here; Unity also handles
            // perspective cameras and rotation.
            float _asp = rect.width * Screen.width / (rect.height * Screen.height);
            Vector3 _c = transform.position;
            return new Vector3(_c.x + (_v.x - 0.5f) * 2 * orthographicSize * _asp, _c.y + (_v.y - 0.5f) * 2 * orthographicSize, _c.z + _p.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        // what was played, for the host to print
        public static List<string> played = new List<string>();

        public float volume = 1;
        public AudioClip clip;
        public bool loop;
        float _end = -1;

        public bool isPlaying { get { return clip != null && _end >= 0 && (loop || Time.time < _end); } }
        /// <summary>
        /// Play only logs the clip name and notes its end time from Time.time; no sound is made,
        /// and isPlaying is worked out from that end time.
        /// </summary>
        public void Play()
        {
            if (clip == null) { return; }
            _end = Time.time + clip.length;
            played.Add(clip.name);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute { }
}
