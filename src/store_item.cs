/*
 * Holds one slot of the store grid. The store fills it through Sub_On with sprite, name, detail
 * text, count and price, and the slot sends clicks and pointer selection back to the parent store
 * by its _num index.
 */
using UnityEngine.UI;
using UnityEngine;


// Store

public class store_item : MonoBehaviour
{
	public database database;
	public store _parent;
	public Image _img;
	public Text t_nam, t_det, t_txt, t_cnt;
	public GameObject o_emp, o_chk, o_use;
	public int _num;
	private bool _use;

// Function
	void Start()
	{
		if(database == null){database = GameObject.FindWithTag("database").GetComponent<database>();}
	}

	public void Sub_On(Sprite _sp, int _t0, string _t1, int _cn, int _pr, bool _u, bool _skip, int _tier = 0, bool _us = true)
	{
		_use = _u;
		// Final
		if(_img != null)
		{
			_img.sprite = _sp;
			// A non-negative tier tints the image from database.s_clrc row _num, the slot index,
			// at entry 0; a negative tier, as passed for items, leaves it white.
			if(_tier >= 0){Color_On(ref _img, _num, 0);}
			else{_img.color = Color.white;}
		}
		if(t_nam != null)
		{
			t_nam.text = database.Text_Load(_t0, 5);
			// Tiers 1 to 3 give the name its own colour; any other tier is white.
			switch(_tier)
			{
				case 1: t_nam.color = new Color(0f, 0.75f, 0.75f); break;
				case 2: t_nam.color = new Color(0.75f, 0f, 1f); break;
				case 3: t_nam.color = new Color(1f, 0.5f, 0f); break;
				default: t_nam.color = Color.white; break;
			}
		}
		if(t_det != null){t_det.text = _t1;}
		if(t_txt != null){t_txt.text = _skip ? "" : database.Text_Load(_use ? 9 : 10, 0);}
		if(t_cnt != null){t_cnt.text = _skip ? "" : _pr.ToString() + (_use ? "EA" : "C");}
		// && binds before ||: the object shows in use mode when none is owned, or in buy mode when
		// at least one is owned and the slot is usable.
		if(o_emp != null){o_emp.SetActive(_use && _cn == 0 || !_use && _cn >= 1 && _us);}
		if(o_use != null){o_use.SetActive(_use && _cn >= 2 && _us);}
	}
	private void Color_On(ref Image _r, int _n, int _c)
	{
		if(_r == null || database.s_clrc == null){return;}
		if(database.s_clrc.Length <= _n || database.s_clrc[_n] == null || database.s_clrc[_n]._clr == null || database.s_clrc[_n]._clr.Length <= _c){return;}
		_r.color = database.s_clrc[_n]._clr[_c];
	}

	// Sup

	public void Button_Item(){if(_parent == null){return;} _parent.Button_Item(_num);}
	/// <summary>
	/// Pointer selection is dropped while Up or Down is held or while the parent's _keyCheck window
	/// is open, so keyboard moves keep their selection; it passes no direction, so the view does
	/// not scroll.
	/// </summary>
	public void Event_Check()
	{
		// Shortcut
		if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.UpArrow)){return;}
		if(_parent == null){return;}

		if(_parent._keyCheck){return;}
		_parent.Subs_Check(_num);// Base
	}
}
