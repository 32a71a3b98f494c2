/*
 * Builds the whole scene for the host and returns its database. The root objects start inactive,
 * so every component is added and its references wired without Awake running. The roots are
 * activated only at the end. Objects made with Mark, along with the passer-by and slot templates,
 * store_not, the note and the fade, stay inactive and so are not woken then. The helpers below
 * each create one named object under a parent and set its position, size or components.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the Unity scene would hold: the objects, their components and inspector references, and
/// blank placeholder art and sounds. Built inactive, wired, then activated (Awake; Start in the
/// first frame).
/// </summary>
public static class scene
{
	public static database Build()
	{
		GameObject g_dat = Obj("database", null);
		GameObject g_cam = Obj("camera", null);
		GameObject g_wld = Obj("world", null);
		GameObject g_spr = Obj("sprites", null);
		foreach(GameObject _g in new[] { g_dat, g_cam, g_wld, g_spr }){_g.SetActive(false);}

		database _db = g_dat.AddComponent<database>();
		// The stub's FindWithTag finds this object only once g_dat is active in the hierarchy.
		g_dat.tag = "database";
		_db._camera = g_cam.AddComponent<Camera>();
		_db._camera.orthographicSize = 6;
		// the canvas follows the camera, 32 px to a unit
		Transform _cv = Ui("canvas", g_cam.transform, 0, 0, 683, 384).transform;
		_cv.localPosition = new Vector3(0, 0, 10);
		// The camera sees 12 units vertically (twice orthographicSize 6), which is exactly the 384
		// px canvas height at this scale (384 × 0.03125); the 683 px width becomes about 21.3
		// units.
		_cv.localScale = new Vector3(0.03125f, 0.03125f, 1);
		_db._canvas = _cv;

		// art and sound
		_db.psb_main = new[] { Set(g_spr, "b00_base", 9), Set(g_spr, "b01_face", 19), Set(g_spr, "b02_man", 18) };
		_db.psb_clth = new GameObject[9];
		for(int i=0; i<_db.psb_clth.Length; i++){_db.psb_clth[i] = Set(g_spr, "clth_" + i, 9);}
		_db.s_mtrl = new[] { new Material("mtrl_0"), new Material("mtrl_1"), new Material("mtrl_2") };
		_db.c_sfx = new AudioClip[10];
		for(int i=0; i<_db.c_sfx.Length; i++){_db.c_sfx[i] = new AudioClip("sfx" + i, 0.3f);}
		_db.c_msc = new AudioClip("music", 60f);
		// Both paths are relative to the working directory; File.ReadAllText throws if either file
		// is missing, which ends Build.
		_db.ast_vec = new TextAsset(File.ReadAllText("Data/vector.xml"));
		_db.ast_clr = new TextAsset(File.ReadAllText("Data/color.xml"));

		// world: the street above y -8, the floor below with the player's start
		_db.o_obj = g_wld;
		Transform _st = Obj("street", g_wld.transform).transform;
		player _ply = Obj("player", g_wld.transform).AddComponent<player>();
		_ply.database = _db;
		_ply.transform.localPosition = new Vector3(29, -13.625f, 0);
		// There are two blocks per level: x 4 and 60 on the floor, and -60 and 90 on the street.
		// The player's start at x 29 lies between the floor pair.
		_ply._blocks = new[] { At("block", g_wld, 4, -13.625f), At("block", g_wld, 60, -13.625f), At("block", g_wld, -60, -1.75f), At("block", g_wld, 90, -1.75f) };
		_db.o_ply = _ply;
		// Each place object is named after its type and carries a hidden chk marker; y -13.625
		// puts a place on the floor and y -1.75 on the street.
		Place(_db, g_wld, place._type.note, 24, -13.625f);
		// The two enter places link the levels. The floor one at x 20 has _pos at "up" on the
		// street (x 22), and the street one at x 26 has _pos at "down" on the floor (x 18).
		Place(_db, g_wld, place._type.enter, 20, -13.625f)._pos = At("up", g_wld, 22, -1.75f);
		Place(_db, g_wld, place._type.enter, 26, -1.75f)._pos = At("down", g_wld, 18, -13.625f);
		Place(_db, g_wld, place._type.price, 30, -1.75f);
		Place(_db, g_wld, place._type.store_itm, 34, -1.75f);
		Place(_db, g_wld, place._type.sleep, 33, -13.625f);
		Place(_db, g_wld, place._type.shower, 37, -13.625f);
		Place(_db, g_wld, place._type.store_clt, 41, -13.625f);
		Place(_db, g_wld, place._type.inven_itm, 45, -13.625f);
		Place(_db, g_wld, place._type.inven_clt, 49, -13.625f);
		Place(_db, g_wld, place._type.salon, 53, -13.625f);
		Place(_db, g_wld, place._type.train_str, 8, -13.625f);
		Place(_db, g_wld, place._type.train_int, 12, -13.625f);
		Place(_db, g_wld, place._type.train_reg, 16, -13.625f);
		place _sex = Place(_db, g_wld, place._type.sexplace, 57, -13.625f);
		// Info gives each pose its index parity as y: Info(_sex, 2, 3, 4) yields (2,0,0), (3,1,0)
		// and (4,0,0), all tied to this place's transform.
		_sex._info = new[] { Info(_sex, 2, 3, 4), Info(_sex, 5, 6, 7), Info(_sex, 8, 9) };

		// the passer-by template
		GameObject g_act = Obj("active", g_wld.transform);
		// The template is inactive, so the stub neither wakes nor updates it. Its _parents is the
		// street, whose children Show counts as passers-by.
		g_act.SetActive(false);
		active _act = g_act.AddComponent<active>();
		_act.database = _db;
		_act._parents = _st;
		_act._body = Obj("body", g_act.transform).AddComponent<SpriteRenderer>();
		_act._hair = Obj("hair", _act._body.transform).AddComponent<SpriteRenderer>();
		_act.o_chk = Mark("chk", g_act.transform);
		_act.o_end = Mark("end", g_act.transform);

		// title
		title _ttl = Ui("title", _cv, 0, 0).AddComponent<title>();
		_ttl.database = _db;
		// There are four title entries with labels 0 to 3; the first marker is shown so that one
		// entry starts chosen.
		_ttl.o_chk = Entries(_ttl.transform, 0, 4);
		_ttl.o_chk[0].SetActive(true);
		_db.o_ttl = _ttl;

		// tout: boxes in the order of its _box enum, then the pause menu
		tout _tot = Ui("tout", _cv, 0, 0).AddComponent<tout>();
		_tot.database = _db;
		_tot.o_ply = _ply;
		_tot.o_act = _act;
		// Indexes into o_box follow this list: t_var sits in succ (0), t_wai in wait (3), t_pri in
		// pric (6), t_sub in sub (8) and t_not in note (9). Reordering the list moves those texts.
		string[] _box = { "succ", "fail", "tout", "wait", "rtrn", "strt", "pric", "entr", "sub", "note", "get", "off" };
		_tot.o_box = new GameObject[_box.Length];
		for(int i=0; i<_box.Length; i++){_tot.o_box[i] = Mark("box " + _box[i], _tot.transform);}
		_tot.t_var = new[] { Txt("tier:", _tot.o_box[0].transform), Txt("pay:", _tot.o_box[0].transform), Txt("energy:", _tot.o_box[0].transform) };
		_tot.t_wai = Txt("_wait", _tot.o_box[3].transform);
		_tot.t_pri = Txt("price:", _tot.o_box[6].transform);
		_tot.t_sub = Txt("_sub", _tot.o_box[8].transform);
		_tot.t_not = Txt("_note", _tot.o_box[9].transform);
		_tot.o_opt = Mark("menu", _tot.transform);
		// The pause menu entries take labels 4 to 6, and none starts marked.
		_tot.o_chk = Entries(_tot.o_opt.transform, 4, 3);
		_db.o_tot = _tot;

		// status
		status _stt = Ui("status", _cv, 0, 160).AddComponent<status>();
		_stt.database = _db;
		_stt.o_sho = Obj("short", _stt.transform);
		_stt.o_per = Mark("calc", _stt.o_sho.transform);
		_stt.o_stt = Mark("detail", _stt.transform);
		string[] _sta = { "gold:", "clean:", "energy:", "max energy:", "str:", "int:", "sta:", "charm:", "exp:", "price:", "hit:", "date:", "max clean:" };
		_stt.t_sta = new Text[_sta.Length];
		for(int i=0; i<_sta.Length; i++)
		{
			// Indexes 0 to 3 and 11 (gold, clean, energy, max energy, date) go under short, which
			// starts shown; the rest go under detail, which starts hidden.
			GameObject _p = (i < 4 || i == 11) ? _stt.o_sho : _stt.o_stt;
			_stt.t_sta[i] = Txt(_sta[i], _p.transform);
		}
		_db.o_stt = _stt;

		// store: slot template, slot parent under the scroll mask, scroll, then store_not
		store _str = Ui("store", _cv, 0, 0).AddComponent<store>();
		_str.database = _db;
		_str.t_nam = Txt("_name", _str.transform);
		// _spr[0] holds 21 item icons and _spr[1] holds 9 outfit icons.
		_str._spr = new[] { Icons("item", 21), Icons("outfit", 9) };
		store_item _itm = Ui("slot", _str.transform, 0, 0).AddComponent<store_item>();
		// Inactive, so the slot is not woken and Show skips it.
		_itm.gameObject.SetActive(false);
		_itm.database = _db;
		_itm._parent = _str;
		_itm._img = Obj("icon", _itm.transform).AddComponent<Image>();
		_itm.t_nam = Txt("_name", _itm.transform);
		_itm.t_det = Txt("_detail", _itm.transform);
		_itm.t_txt = Txt("_caption", _itm.transform);
		_itm.t_cnt = Txt("_count", _itm.transform);
		_itm.o_emp = Mark("emp", _itm.transform);
		_itm.o_chk = Mark("chk", _itm.transform);
		_itm.o_use = Mark("use", _itm.transform);
		_str.s_itm = _itm;
		scroll _scr = Ui("scroll", _str.transform, 0, 0).AddComponent<scroll>();
		_scr.database = _db;
		// The mask is 198 px tall, three times s_one (66); the handle starts as tall as its bar.
		_scr.mask_obj = Ui("mask", _str.transform, -8, 0, 416, 198).GetComponent<RectTransform>();
		_scr.move_obj = Ui("slots", _scr.mask_obj, 0, 0).GetComponent<RectTransform>();
		_scr.rc_bar = Ui("bar", _scr.transform, 220, 0, 12, 198).GetComponent<RectTransform>();
		_scr.rc_scroll = Ui("handle", _scr.rc_bar, 0, 0, 12, 198).GetComponent<RectTransform>();
		_scr.wheel_obj = _scr.mask_obj;
		_scr.wheel_space = true;
		_scr.b_y = true;
		_scr.s_one = 66;
		_scr.s_speed = 1;
		_str.s_par = _scr.move_obj;
		_str._scr = _scr;
		// store_not is a canvas sibling made after the store, so it draws over it; it starts
		// hidden.
		store_not _not = Ui("store_not", _cv, 0, 0).AddComponent<store_not>();
		_not.database = _db;
		_not._parent = _str;
		_not.t_com = Txt("_head", _not.transform);
		_not.i_img = Obj("icon", _not.transform).AddComponent<Image>();
		_not.t_nam = Txt("_name", _not.transform);
		_not.t_det = Txt("_detail", _not.transform);
		_not.o_set = Obj("selector", _not.transform);
		_not.i_clr = Obj("colour", _not.o_set.transform).AddComponent<Image>();
		_not.t_cnt = Txt("_count", _not.o_set.transform);
		_not.t_coi = Txt("_coins", _not.transform);
		_not.gameObject.SetActive(false);
		_str.o_not = _not;
		_db.o_str = _str;

		// salon: hair style, hair colour, skin, eyes
		salon _sln = Ui("salon", _cv, 0, 0).AddComponent<salon>();
		_sln.database = _db;
		_sln.t_pri = Txt("price:", _sln.transform);
		_sln._spr = Icons("hair", 10)._spr;
		_sln.i_typ = new Image[4];
		_sln.o_chk = new GameObject[4];
		string[] _prt = { "style", "hair", "skin", "eyes" };
		for(int i=0; i<4; i++)
		{
			_sln.i_typ[i] = Obj(_prt[i], _sln.transform).AddComponent<Image>();
			_sln.o_chk[i] = Mark("chk", _sln.i_typ[i].transform);
		}
		_sln.i_skn = Obj("face", _sln.transform).AddComponent<Image>();
		_sln.i_eye = Obj("iris", _sln.i_skn.transform).AddComponent<Image>();
		_db.o_sln = _sln;

		// save slots, then the caution over them
		save _sav = Ui("save", _cv, 0, 0).AddComponent<save>();
		_sav.database = _db;
		_sav.t_name = Txt("_name", _sav.transform);
		_sav._subs = new save_sub[3];
		// Three save slots are numbered 0 to 2 through _num; only slot 0 starts marked.
		for(int i=0; i<3; i++)
		{
			save_sub _sub = Obj("slot" + i, _sav.transform).AddComponent<save_sub>();
			_sub.database = _db;
			_sub._parents = _sav;
			_sub._num = i;
			_sub.o_chk = Mark("chk", _sub.transform);
			_sub.o_chk.SetActive(i == 0);
			_sub.t_coi = Txt("_coins", _sub.transform);
			_sub.t_dat = Txt("_date", _sub.transform);
			_sub.o_act = Mark("saved", _sub.transform);
			_sub.o_emp = Mark("empty", _sub.transform);
			_sav._subs[i] = _sub;
		}
		_db.o_sav = _sav;
		caution _ctn = Ui("caution", _cv, 0, 0).AddComponent<caution>();
		_ctn.database = _db;
		_ctn._detail = Txt("_detail", _ctn.transform);
		_db.o_ctn = _ctn;

		// settings: effects, music, language, resolution, full screen
		setting _set = Ui("setting", _cv, 0, 0).AddComponent<setting>();
		_set.database = _db;
		_set.o_chk = new GameObject[5];
		GameObject[] _row = new GameObject[5];
		// Each row gets a chk marker and a label numbered 16 + i, so rows 0 to 4 use labels 16 to
		// 20.
		for(int i=0; i<5; i++)
		{
			_row[i] = Obj("row" + i, _set.transform);
			_set.o_chk[i] = Mark("chk", _row[i].transform);
			Label(_row[i].transform, 16 + i);
		}
		_set.varSfx = Txt("_value", _row[0].transform);
		_set.varMsc = Txt("_value", _row[1].transform);
		_set.varLng = Txt("_value", _row[2].transform);
		_set.varRes = Txt("_value", _row[3].transform);
		_set.varFul = Obj("value", _row[4].transform).AddComponent<Image>();
		_set._max = new Sprite("full");
		_set._min = new Sprite("window");
		_db.o_set = _set;

		// notices, then the fade over everything
		notice _ntc = Ui("notice", _cv, 0, 0).AddComponent<notice>();
		_ntc.database = _db;
		// The note template sits 98 px up and stays inactive; while it is hidden, the notice
		// container has only its header, so Show drops that line.
		notice _nt = Ui("note", _ntc.transform, 0, 98).AddComponent<notice>();
		_nt.gameObject.SetActive(false);
		_nt.database = _db;
		_nt._txt = _nt.gameObject.AddComponent<Text>();
		_nt._rect = _nt.GetComponent<RectTransform>();
		_ntc._obj = _nt;
		_db.o_ntc = _ntc;
		Fade _fad = Ui("fade", _cv, 0, 0).AddComponent<Fade>();
		_fad.gameObject.SetActive(false);
		_fad.database = _db;
		// While the fade is shown, Show prints it only as "[fade]", since its Image sits on the
		// panel itself and not on a child.
		_fad._image = _fad.gameObject.AddComponent<Image>();
		_db.o_fad = _fad;

		// Activation wakes each root's active subtree in turn: database first, so its Awake runs
		// before any UI or world behaviour's, then the camera with the canvas, then the world;
		// g_spr stays inactive.
		foreach(GameObject _g in new[] { g_dat, g_cam, g_wld }){_g.SetActive(true);}
		return _db;
	}

	static GameObject Obj(string _n, Transform _p)
	{
		GameObject _g = new GameObject(_n);
		if(_p != null){_g.transform.SetParent(_p, false);}
		return _g;
	}
	/// <summary>
	/// Size defaults to 0 x 0 when _w and _h are left out.
	/// </summary>
	static GameObject Ui(string _n, Transform _p, float _x, float _y, float _w = 0, float _h = 0)
	{
		GameObject _g = new GameObject(_n, typeof(RectTransform));
		_g.transform.SetParent(_p, false);
		RectTransform _r = (RectTransform)_g.transform;
		_r.anchoredPosition = new Vector2(_x, _y);
		_r.sizeDelta = new Vector2(_w, _h);
		return _g;
	}
	// an object shown or hidden by the game, hidden at first
	static GameObject Mark(string _n, Transform _p)
	{
		GameObject _g = Obj(_n, _p);
		_g.SetActive(false);
		return _g;
	}
	static Transform At(string _n, GameObject _p, float _x, float _y)
	{
		Transform _t = Obj(_n, _p.transform).transform;
		_t.localPosition = new Vector3(_x, _y, 0);
		return _t;
	}
	static Text Txt(string _n, Transform _p)
	{
		return Obj(_n, _p).AddComponent<Text>();
	}
	static void Label(Transform _p, int _num)
	{
		// The label's Text starts empty, so Show prints nothing for it until text is set.
		GameObject _g = Obj("_label", _p);
		_g.AddComponent<Text>();
		_g.AddComponent<text_load>()._number = _num;
	}
	// menu entries with a Basic label each and their markers
	static GameObject[] Entries(Transform _p, int _num, int _len)
	{
		GameObject[] _chk = new GameObject[_len];
		for(int i=0; i<_len; i++)
		{
			GameObject _e = Obj("entry" + i, _p);
			_chk[i] = Mark("chk", _e.transform);
			Label(_e.transform, _num + i);
		}
		return _chk;
	}
	static place Place(database _db, GameObject _p, place._type _t, float _x, float _y)
	{
		place _plc = At(_t.ToString(), _p, _x, _y).gameObject.AddComponent<place>();
		_plc.database = _db;
		_plc.t_plc = _t;
		_plc.o_chk = Mark("chk", _plc.transform);
		return _plc;
	}
	static Vector3Ints Info(place _p, params int[] _pose)
	{
		Vector3Ints _v = new Vector3Ints();
		_v._pos = _p.transform;
		_v._inf = new Vector3Int[_pose.Length];
		for(int i=0; i<_pose.Length; i++){_v._inf[i] = new Vector3Int(_pose[i], i % 2, 0);}
		return _v;
	}
	// a blank sprite set: _len sets of 19 frames; children are read last first, so they are made last first
	static GameObject Set(GameObject _p, string _n, int _len)
	{
		GameObject _g = Obj(_n, _p.transform);
		// For example, Set(g, "clth_0", 9) makes clth_0_8 down to clth_0_0, each holding frames
		// _18 down to _0, which gives 171 sprites.
		for(int i=_len-1; i>=0; i--)
		{
			GameObject _s = Obj(_n + "_" + i, _g.transform);
			for(int j=18; j>=0; j--)
			{
				Obj(_s.name + "_" + j, _s.transform).AddComponent<SpriteRenderer>().sprite = new Sprite(_s.name + "_" + j);
			}
		}
		return _g;
	}
	static Sprites Icons(string _n, int _len)
	{
		Sprites _s = new Sprites();
		_s._name = _n;
		_s._spr = new Sprite[_len];
		for(int i=0; i<_len; i++){_s._spr[i] = new Sprite(_n + "_" + i);}
		return _s;
	}
}
