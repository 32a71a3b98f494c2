// Stand-in for Unity: PlayerPrefs (a file in the working folder), Screen with a stand-in monitor, Application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string _file = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            Dictionary<string, string> _d = new Dictionary<string, string>();
            if (!File.Exists(_file)) { return _d; }
            foreach (string _l in File.ReadAllLines(_file))
            {
                int _i = _l.IndexOf('=');
                if (_i > 0) { _d[_l.Substring(0, _i)] = _l.Substring(_i + 1); }
            }
            return _d;
        }
        /// <summary>
        /// Each Set reads and rewrites the whole PlayerPrefs.txt at once, whereas Unity keeps
        /// changes in memory and writes them on Save or on quitting.
        /// </summary>
        static void Write(string _key, string _val)
        {
            Dictionary<string, string> _d = Read();
            _d[_key] = _val;
            List<string> _l = new List<string>();
            foreach (var _p in _d) { _l.Add(_p.Key + "=" + _p.Value); }
            File.WriteAllLines(_file, _l);
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }
        public static int GetInt(string key) { return Read().TryGetValue(key, out string _v) && int.TryParse(_v, NumberStyles.Any, CultureInfo.InvariantCulture, out int _i) ? _i : 0; }
        public static float GetFloat(string key) { return Read().TryGetValue(key, out string _v) && float.TryParse(_v, NumberStyles.Any, CultureInfo.InvariantCulture, out float _f) ? _f : 0; }
        public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Write(key, value.ToString("R", CultureInfo.InvariantCulture)); }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;
        // the stand-in monitor
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

        public static void SetResolution(int _w, int _h, bool _full) { width = _w; height = _h; fullScreen = _full; }
    }

    public enum SystemLanguage { English, Korean, Unknown }

    public static class Application
    {
        public static bool quit { get; internal set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo _c = CultureInfo.CurrentUICulture;
                while (!_c.IsNeutralCulture && _c.Parent != _c && _c.Parent != CultureInfo.InvariantCulture) { _c = _c.Parent; }
                return Enum.TryParse(_c.EnglishName, out SystemLanguage _l) ? _l : SystemLanguage.Unknown;
            }
        }
        /// <summary>
        /// Quit here only raises the quit flag for the host to read; Unity's Quit closes the
        /// player.
        /// </summary>
        public static void Quit() { quit = true; }
    }
}
