/*
 * Runs the game headless. Main builds the scene, runs 12 frames and prints the screen. It then
 * takes one command per line from standard input until input ends or Application.quit is set. Run
 * turns a command into calls on the Input stub and a set number of 1/60 s Loop.Frame steps. Show
 * prints the canvas panels, the world and the sounds played since the last print, with Panel and
 * Tokens walking the canvas depth first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scene, runs the frame loop (60 a second) on commands read from
/// standard input and prints the screen as text after each.
/// </summary>
public static class host
{
	public const float _frame = 1f / 60f;

	public static void Main(string[] args)
	{
		// record NAME: Data/NAME.xml into the encrypted Data/_NAME.xml
		if(args.Length == 2 && args[0] == "record")
		{
			// The object stays inactive so that adding encoder and database does not run their
			// Awake; the stub wakes a behaviour only when its object is active in the hierarchy.
			GameObject _g = new GameObject("encoder");
			_g.SetActive(false);
			encoder _en = _g.AddComponent<encoder>();
			_en.database = _g.AddComponent<database>();
			_en.Record_Each(args[1]);
			return;
		}
		database _db = scene.Build();
		// This is 12 frames; Start runs in the first of them, so the first screen follows twelve
		// Updates.
		Wait(0.2f);
		Console.WriteLine(Show(_db));
		string _l;
		while(!Application.quit && (_l = Console.ReadLine()) != null)
		{
			if(_l.Trim() == ""){continue;}
			Console.WriteLine("> " + _l.Trim());
			// An unknown command prints this help and no screen; every path on which Run returns
			// false does so before any frame runs.
			if(!Run(_l)){Console.WriteLine("commands: z x c up down left right, hold KEY[+KEY] SECONDS, wait SECONDS, mouse X Y, wheel D, show"); continue;}
			Console.WriteLine(Show(_db));
		}
		if(Application.quit){Console.WriteLine("quit");}
	}

	public static void Wait(float _s)
	{
		// Runs RoundToInt(_s / _frame) frames: 0.05 s gives 3, 0.01 s (0.6) rounds up to 1, and
		// zero or less gives none.
		for(int i=0; i<Mathf.RoundToInt(_s / _frame) && !Application.quit; i++){Loop.Frame(_frame);}
	}
	static KeyCode Key(string _k)
	{
		switch(_k)
		{
			case "up": return KeyCode.UpArrow;
			case "down": return KeyCode.DownArrow;
			case "left": return KeyCode.LeftArrow;
			case "right": return KeyCode.RightArrow;
			case "shift": return KeyCode.LeftShift;
			case "z": return KeyCode.Z;
			case "x": return KeyCode.X;
			case "c": return KeyCode.C;
			default: return KeyCode.None;
		}
	}
	// one command: false when it is not known
	public static bool Run(string _l)
	{
		string[] _w = _l.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float _f = 0, _g = 0;
		// _n is true when the last word parses as an invariant-culture number; it is false for a
		// one-word command.
		bool _n = _w.Length > 1 && float.TryParse(_w[_w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out _f);
		// A tap: the key is down for one frame, where GetKeyDown sees it; the first of the three
		// frames after release sees GetKeyUp, because Input.Next clears both sets after each
		// frame.
		if(_w.Length == 1 && Key(_w[0]) != KeyCode.None)
		{
			Input.Press(Key(_w[0]));
			Loop.Frame(_frame);
			Input.Release(Key(_w[0]));
			Wait(0.05f);
		}
		else if(_w.Length == 3 && _w[0] == "hold" && _n)
		{
			string[] _k = _w[1].Split('+');
			// Every key is checked before any is pressed, so "hold z+q 1" presses nothing and
			// returns false.
			foreach(string _s in _k){if(Key(_s) == KeyCode.None){return false;}}
			foreach(string _s in _k){Input.Press(Key(_s));}
			Wait(_f);
			foreach(string _s in _k){Input.Release(Key(_s));}
			Wait(0.05f);
		}
		else if(_w.Length == 2 && _w[0] == "wait" && _n){Wait(_f);}
		else if(_w.Length == 3 && _w[0] == "mouse" && _n && float.TryParse(_w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _g))
		{
			// _f holds the last word (Y) and _g the second (X), so "mouse 100 50" sets (100, 50).
			Input.mousePosition = new Vector3(_g, _f, 0);
			Loop.Frame(_frame);
		}
		else if(_w.Length == 2 && _w[0] == "wheel" && _n)
		{
			// The stub resets the wheel after each frame, so only this one frame sees the delta.
			Input.Wheel(_f);
			Loop.Frame(_frame);
		}
		else if(_w.Length != 1 || _w[0] != "show"){return false;}
		return true;
	}

	// the screen as text: each open panel with its visible texts ("> " marks the chosen entry), then the world and the sounds
	public static string Show(database _db)
	{
		List<string> _out = new List<string>();
		foreach(Transform _t in _db._canvas){Panel(_t, _out);}
		StringBuilder _sb = new StringBuilder(string.Join("\n", _out) + (_out.Count > 0 ? "\n" : ""));
		Vector3 _p = _db.o_ply.transform.position, _c = _db._camera.transform.position;
		_sb.Append("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " full" : "") + " | camera " + _c);
		if(_db.o_obj.activeSelf)
		{
			SpriteRenderer _b = _db.o_ply._prt != null ? _db.o_ply._prt.body : null;
			_sb.Append(" | player " + _p + (_b != null && _b.sprite != null ? " " + _b.sprite.name : ""));
			int _n = 0;
			foreach(Transform _t in _db.o_tot.o_act._parents){_n++;}
			_sb.Append(" | passers-by " + _n);
			if(_db.o_tot._customer != null){_sb.Append(" | customer " + _db.o_tot._customer.transform.position);}
		}
		if(AudioSource.played.Count > 0){_sb.Append("\nsounds: " + string.Join(" ", AudioSource.played));}
		// Clearing here makes each screen list only the sounds played since the previous one.
		AudioSource.played.Clear();
		return _sb.ToString();
	}
	static void Panel(Transform _t, List<string> _out)
	{
		if(!_t.gameObject.activeSelf){return;}
		// The line is reserved before the children are walked, so nested panels that Tokens
		// appends come after it.
		int _at = _out.Count;
		_out.Add("");
		StringBuilder _line = new StringBuilder("[" + _t.name + "]");
		string _pre = "";
		scroll _scr = _t.GetComponent<scroll>();
		if(_scr != null){_line.Append(" handle " + _scr.rc_scroll.anchoredPosition + " content " + _scr.move_obj.anchoredPosition);}
		foreach(Transform _k in _t){Tokens(_k, _line, _out, ref _pre);}
		_out[_at] = _line.ToString();
		// A notice panel with nothing after its "[name]" header (name length + 2) is dropped.
		if(_line.Length == _t.name.Length + 2 && _t.GetComponent<notice>() != null){_out.RemoveAt(_at);}
	}
	static void Tokens(Transform _t, StringBuilder _line, List<string> _out, ref string _pre)
	{
		if(!_t.gameObject.activeSelf){return;}
		// a box or panel of its own
		if(_t.parent.GetComponent<tout>() != null || _t.GetComponent<scroll>() != null)
		{
			Panel(_t, _out);
			return;
		}
		// An active chk child sets "> " for the next text or image printed; that can be a later
		// sibling, since _pre is shared by reference.
		foreach(Transform _k in _t){if(_k.name == "chk" && _k.gameObject.activeSelf){_pre = "> ";}}
		Text _x = _t.GetComponent<Text>();
		Image _i = _t.GetComponent<Image>();
		if(_x != null && _x.text != "")
		{
			_line.Append(" | " + _pre + (_t.name.EndsWith(":") ? _t.name + " " : "") + _x.text);
			_pre = "";
		}
		else if(_i != null && _t.GetComponent<Fade>() == null)
		{
			// For example, colour (1, 0.5, 0) gives FF, 127.5 rounded to 128 (80) and 00, so
			// "#FF8000"; white prints no colour.
			string _clr = "#" + ((int)Math.Round(_i.color.r * 255)).ToString("X2") + ((int)Math.Round(_i.color.g * 255)).ToString("X2") + ((int)Math.Round(_i.color.b * 255)).ToString("X2");
			_line.Append(" | " + _pre + _t.name + (_i.sprite != null ? " " + _i.sprite.name : "") + (_clr == "#FFFFFF" ? "" : " " + _clr));
			_pre = "";
		}
		else if(_t.childCount == 0 && _t.name != "chk" && _x == null){_line.Append(" | <" + _t.name + ">");}
		foreach(Transform _k in _t){Tokens(_k, _line, _out, ref _pre);}
	}
}
