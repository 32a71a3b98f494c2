/*
 * Shows a two-column grid of 30 slot objects for either the i_itm or the i_clt list (_typ), in
 * either buy or use mode (_use). Store_On sets the mode and pauses the game, Subs_On fills every
 * slot with sprite, text, count and discounted price, and Subs_Check marks one slot and scrolls
 * the view on vertical moves. Arrow keys move the selection through Item_Move. Z or a slot click
 * reaches Button_Item, which checks gold and ownership and either toggles an item directly or
 * hands the choice to the o_not dialog; while that dialog shows, keys here are ignored.
 */
using UnityEngine;
using UnityEngine.UI;


public class store : MonoBehaviour
{
	/// <summary>
	/// While true, store_item.Event_Check ignores pointer selection; Key_Check sets it and Update
	/// clears it once _timing runs out.
	/// </summary>
	[HideInInspector] public bool _keyCheck{get;set;}
	public database database;
	public store_not o_not;
	public store_item s_itm;
	public Transform s_par;
	public scroll _scr;
	public Text t_nam;
	public Sprites[] _spr;
	private store_item[] _itms;
	private bool _typ, _use;
	// Scroll Count
		private int _cnt;
		private int _tar;
		// Waiting Time
		private float _timing;
	
// Function
	void Start()
	{
		if(database == null){database = GameObject.FindWithTag("database").GetComponent<database>();}

		Sub_Create(ref _itms, s_itm, s_par, 30);

		gameObject.SetActive(false);// Base Off
	}
	void Update()
	{
		// Shortcut
			void Key_Z()
			{
				if(Input.GetKeyUp(KeyCode.Z))
				{
					// The confirm key does nothing while the notice dialog is open; otherwise it
					// acts on whichever slot is marked.
					if(o_not == null || o_not.gameObject.activeSelf){return;}
					int num = -1;
					if(_itms == null){return;}
					for(int i=0; i<_itms.Length; i++)
					{
						if(_itms[i] == null || _itms[i].o_chk == null){continue;}
						if(_itms[i].o_chk.activeSelf){num = i; break;}
					}
					if(num >= 0){Button_Item(num);}
				}
			}
			Key_Z();
		if(Input.GetKeyUp(KeyCode.X) || Input.GetMouseButtonUp(1))
		{
			database.Play_Sfx(1);
			// The sound plays either way, but the store only closes when no notice dialog is
			// showing.
			if(o_not == null || !o_not.gameObject.activeSelf){Button_Off();}
		}
		// Key Check
			if(_keyCheck)
			{
				_timing -= Time.deltaTime;
				if(_timing <= 0f){_keyCheck = false;}
			}
		Item_Arrow();
	}
	private void Item_Arrow()
	{
		if(o_not == null || o_not.gameObject.activeSelf){return;}
		// Choice Item
			if(Input.GetKeyDown(KeyCode.RightArrow))
			{
				Item_Move(1);
			}
			else if(Input.GetKeyDown(KeyCode.LeftArrow))
			{
				Item_Move(-1);
			}
			else if(Input.GetKeyDown(KeyCode.DownArrow))
			{
				// Down and Up move a whole row of two slots and pass a direction so Subs_Check may
				// scroll: 1 for down, 2 for up.
				Item_Move(2, 1);
			}
			else if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				Item_Move(-2, 2);
			}
	}
	public void Key_Check()
	{
		// Prevent
		_keyCheck = true;
		// For about 0.03 seconds, hover events from slots cannot take the selection.
		_timing = 0.03f;
	}

// Store Function
	public void Store_On(bool _b, bool _t, bool _u)
	{
		gameObject.SetActive(_b);
		_typ = _t; _use = _u;
		database._pause = _b;
		if(!_b){return;}

		// Title text index: 6 or 7 in use mode and 1 or 8 in buy mode, depending on the list type.
		if(t_nam != null){t_nam.text = database.Text_Load(_use ? (_typ ? 6 : 7) : _typ ? 1 : 8, 1);}
		Subs_On();
		Subs_Check(0, 0);
		// Scroll
			_cnt = _t ? (database.i_itm != null ? database.i_itm.Length-1 : 0) : (database.i_clt != null ? database.i_clt.Length-1 : 0);
			if(_scr != null)
			{
				// Rows in the scroll view, two slots each; 11 entries give _cnt 10 and 6 rows.
				_scr.s_count = Mathf.FloorToInt(_cnt * 0.5f) + 1;
				_scr.Scroll_Reset();
			}
		if(o_not != null){o_not.gameObject.SetActive(false);}
	}
	public void Subs_On()
	{
		if(_itms == null){return;}
		// Sale
			float sale = database._bas != null ? 1f - database._bas.d_int * 0.002f : 1f;
			if(sale < 0f){sale = 0f;}
		for(int i=0; i<_itms.Length; i++)
		{
			// Stops at the first missing slot, so slots after it are not refreshed.
			if(_itms[i] == null){return;}
			if(_typ)
			{
				// Slots past the list length are hidden but still passed through Sub_On.
				_itms[i].gameObject.SetActive(database.i_itm != null && database.i_itm.Length > i);
				int[] int_output = database.Ints_Load(database.i_itm, i, 8);
				Sprite sp_output = database.Sprite_Input(_spr, new Vector2Int(0, int_output[5]));
				int count = database._bas != null && database._bas.h_itm != null && database._bas.h_itm.Length > i ? database._bas.h_itm[i] : 0;
				// In use mode the price field carries the owned count instead of a price.
				int price = _use ? count : Mathf.RoundToInt(int_output[7] * sale);
				string str_output = database.Text_Load(int_output[6], 4);
				// Value 1 at index 4 marks an item as unusable; value 2 hides the price and action
				// labels in use mode.
				bool usable = int_output[4] != 1;
				_itms[i].Sub_On(sp_output, int_output[5], str_output, count, price, _use, _use && int_output[4] == 2, -1, usable);
			}
			else
			{
				_itms[i].gameObject.SetActive(database.i_clt != null && database.i_clt.Length > i);
				int[] int_output = database.Ints_Load(database.i_clt, i, 8);
				Sprite sp_output = database.Sprite_Input(_spr, new Vector2Int(1, int_output[5]));
				int count = database._bas != null && database._bas.h_clt != null && database._bas.h_clt.Length > i ? database._bas.h_clt[i] : 0;
				int price = _use ? count : Mathf.RoundToInt(int_output[7] * sale);
				string str_output = "";
				// Joins the nonzero bonuses at indices 0 to 3 as label +value pairs; bonuses 0, 3,
				// 0, 2 give two pairs separated by " / ".
				for(int k=0; k<4; k++)
				{
					if(int_output[k] == 0){continue;}
					if(str_output != ""){str_output += " / ";}
					str_output += database.Text_Load(12 + k, 0) + " +" + int_output[k].ToString();
				}
				_itms[i].Sub_On(sp_output, int_output[4], str_output, count, price, _use, _use, int_output[6], true);
			}
		}
	}
	public void Subs_Check(int target, int _dir=0)
	{
		if(_itms == null){return;}
		// Output
		if(_tar != target){database.Play_Sfx(2);}
		_tar = target;
		// Base
		for(int i=0; i<_itms.Length; i++)
		{
			if(_itms[i]?.o_chk == null){continue;}
			_itms[i].o_chk.SetActive(target == i);
		}
		if(_dir <= 0 || _scr == null){return;}

		// Row of the target slot; the view only scrolls when this row lies outside the three rows
		// starting at the current top row.
		float saveNum = Mathf.Floor(target * 0.5f);
			_scr.Output_Y(out float scr_output);
			float maskHeight = _scr.mask_obj.rect.height;
			float tileNum = maskHeight * (_scr.s_count - 9f) / (3f * _scr.s_count);
			float downBase = (maskHeight * 2f/ 3f) + tileNum;
			float upBase = (maskHeight / 3f) + (tileNum/2f);
			float spacingBase = downBase/(_scr.s_count - 3f);
			float upGap = upBase;
			// The down offset drops one spacing step for each row after the second, plus two extra
			// steps when moving up; row 0 uses no steps.
			float downGap = downBase - (spacingBase * (saveNum < 1f ? 0f : saveNum - 2f + (_dir >= 2 ? 2 : 0)));
			float value = downGap - upGap;
		// 66 is the row height used by Sub_Create, so this turns the scroll position into the
		// topmost visible row.
		int nowCountNum = Mathf.RoundToInt(scr_output / 66f);
		if(saveNum <= nowCountNum + 2 && saveNum >= nowCountNum){return;}
		_scr.Scroll_Move(false, value, true);
	}
	private void Sub_Create(ref store_item[] _s, store_item _sub, Transform _par, int _length)
	{
		if(_sub == null || _par == null || _length <= 0){return;}
		_s = new store_item[_length];
		for(int i=0; i<_length; i++)
		{
			GameObject sub = Instantiate(_sub.gameObject, _par);
			// Two columns: slot 5 gives y 2 and x 1, so it sits at (104, -63).
			int y=Mathf.FloorToInt(i * 0.5f), x=i-(y*2);
			sub.name = "Item" + i.ToString();
			// Pos
			sub.transform.localPosition = new Vector3(-104 + (208 * x), 69 - (66 * y), 0f);
			// Output
			_s[i] = sub.GetComponent<store_item>();
			_s[i]._num = i;
			sub.SetActive(true);
		}
		// The template stays in the hierarchy but hidden, so only the copies show.
		_sub.gameObject.SetActive(false);
	}

// Button
	public void Button_Off()
	{
		gameObject.SetActive(false);// Base Off
		database._pause = false;
	}
	public void Button_Item(int i)
	{
		// Not On
			if(o_not == null || database._bas == null){return;}
		// Input
			int[] int_output = null;
			Sprite sp_output = null;
			string str_output = "";
			int price = 0;
			int sub = 0;
			bool able = false;
			float sale = database._bas != null ? 1f - database._bas.d_int * 0.002f : 1f;
			if(sale < 0f){sale = 0f;}
			if(_typ)
			{
				int_output = database.Ints_Load(database.i_itm, i, 8);
				sp_output = database.Sprite_Input(_spr, new Vector2Int(0, int_output[5]));
				str_output = database.Text_Load(int_output[5], 5);
				price = Mathf.RoundToInt(int_output[7] * sale);
				sub = int_output[4] == 2 ? 1 : 0;
				if(database._bas.h_itm != null && database._bas.h_itm.Length > i)
				{
					int have = database._bas.h_itm[i];
					// Buying is allowed when none is owned or when index 4 is not 2, so such items
					// can be bought once while others can be bought again.
					able = (_use && have > 0) || (!_use && (have == 0 || sub == 0));
				}
			}
			else
			{
				int_output = database.Ints_Load(database.i_clt, i, 8);
				sp_output = database.Sprite_Input(_spr, new Vector2Int(1, int_output[5]));
				str_output = database.Text_Load(int_output[4], 5);
				price = Mathf.RoundToInt(int_output[7] * sale);
				able = database._bas.h_clt != null && database._bas.h_clt.Length > i
					&& ((_use && database._bas.h_clt[i] > 0) || (!_use && database._bas.h_clt[i] == 0));
			}
		// Gold Check
			if(!_use && price > database._bas.d_gld){database.Notice_On(18, ""); database.Play_Sfx(4);}
			else
			{
				// Encodes the action: 0 buys clothing, 1 or 2 buys an item, 3 uses clothing, and 4
				// or 5 uses an item, where the extra 1 comes from index-4 value 2.
				int set = (_typ ? 1 : 0) + (_use ? 1 : 0) * 3 + sub;
				switch(set)
				{
					case 5:// Equip Item
						if(able)
						{
							if(database._bas.h_itm == null || database._bas.h_itm.Length <= i){return;}
							database.Notice_On(database._bas.h_itm[i] == 1 ? 15 : 17, str_output);
							// Toggles an owned count between 1 and 2, showing notice 15 when going
							// from 1 and 17 when going back; the list is then redrawn and
							// database.Basic_Create runs.
							database._bas.h_itm[i] = database._bas.h_itm[i] == 0 ? 0 : database._bas.h_itm[i] == 1 ? 2 : 1;
							Subs_On();
							database.Basic_Create();
							database.Play_Sfx(3);
						}
						else{database.Notice_On(13, ""); database.Play_Sfx(4);}
						break;
					default:
						// Every other action is confirmed through the o_not dialog, which receives
						// the action code, slot, price, name and sprite.
						if(able){o_not.Notice_On(set, i, price, str_output, sp_output); database.Play_Sfx(1);}
						else{database.Notice_On(_use ? 13 : 12, ""); database.Play_Sfx(4);}
						break;
				}
			}
	}

	// Sup

	private void Item_Move(int move, int _dir=0)
	{
		int save = Active_Index();
		if(save < 0){return;}// Prevent

		int next = save + move;
		if(next < 0 || next > _cnt){return;}
		// Directional Prevent
		if(move == 1 && save % 2 != 0){return;}
		if(move == -1 && save % 2 == 0){return;}
		Subs_Check(next, _dir);
	}
	private int Active_Index()
	{
		if(_itms == null){return -1;}
		for(int i=0; i<_itms.Length; i++)
		{
			// A null slot or null o_chk also makes this true, since null != false, so such a slot
			// counts as marked.
			if(_itms[i]?.o_chk?.activeSelf != false){return i;}
		}
		return -1;
	}
}
