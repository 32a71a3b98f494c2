/*
 * Lets the player pick one of four indexed values copied from database._bas, step each one with
 * wraparound, and pay 200 for each value that differs from the stored one. Salon_On opens the
 * panel, pauses the game and copies the stored values into _set. Arrow keys or buttons move the
 * selection (_num) and step _set[_num], after which Gold_Check recomputes the cost and Subs_On
 * redraws the sprite, colours and price. Button_Apply checks the cost against d_gld, writes _set
 * back and reloads the player body.
 */
using UnityEngine;
using UnityEngine.UI;


public class salon : MonoBehaviour
{
	public database database;
	public Text t_pri;
	public Image[] i_typ;
	public Image i_eye;
	public Image i_skn;
	public Sprite[] _spr;
	public GameObject[] o_chk;
	// private
	private int _num;
	private int _gld;
	/// <summary>
	/// Working copy of the four values in the order i_har, c_har, c_skn, c_ppl; it stays all zeros
	/// if database._bas is null when the panel opens.
	/// </summary>
	private int[] _set;


// Function
	void Start()
	{
		if(database == null){database = GameObject.FindWithTag("database").GetComponent<database>();}
		gameObject.SetActive(false);// Base Off
	}

	void Update()
	{
		void Arrow_Next(bool _down)
		{
			int next = _num + (_down ? -1 : 1);
				// Wraps the part index within 0..3; Down (which adds one) from part 3 gives 4,
				// which becomes 0, and Up from part 0 gives 3.
				next = next < 0 ? 3 : next > 3 ? 0 : next;
			Subs_Check(next);
		}

		// Shortcut
			if(Input.GetKeyUp(KeyCode.Z))
			{
				Button_Apply();
			}
			if(Input.GetKeyUp(KeyCode.X) || Input.GetMouseButtonUp(1))
			{
				database.Play_Sfx(1);
				Button_Off();
			}
		// Change Part
			if(Input.GetKeyDown(KeyCode.RightArrow)){Button_Up(false);}
			if(Input.GetKeyDown(KeyCode.LeftArrow)){Button_Up(true);}
			if(Input.GetKeyDown(KeyCode.DownArrow)){Arrow_Next(false);}
      		if(Input.GetKeyDown(KeyCode.UpArrow)){Arrow_Next(true);}
	}

	public void Salon_On(bool _b)
	{
		void Type_Out()
		{
			_set = new int[4];
			if(database._bas == null){return;}
			_set[0] = database._bas.i_har;
			_set[1] = database._bas.c_har;
			_set[2] = database._bas.c_skn;
			_set[3] = database._bas.c_ppl;
		}

		// Base Setting
			gameObject.SetActive(_b);
			database._pause = _b;
		// Closing stops here and leaves _set and _num as they were; everything below is rebuilt
		// each time the panel opens.
		if(!_b){return;}

		// The cost starts at zero because _set is about to equal the stored values.
		_gld = 0;
		// Set Part
			_num = 0;
			Subs_Check(0);
		// Output Part
			Type_Out();
		// UI
			Subs_On();
	}
	private void Subs_On()
	{
		// Price
			if(t_pri != null){t_pri.text = _gld.ToString() + "C";}
		// Image
			if(i_typ == null){return;}
			for(int i=0; i<i_typ.Length; i++)
			{
				if(i_typ[i] == null){continue;}
				int num = _set != null && _set.Length > i ? _set[i] : 0;
				// Sprite
				{
					if(i == 0)
					{
						i_typ[i].sprite = _spr != null && _spr.Length > num ? _spr[num] : null;
						continue;
					}
					// Picks the palette row in database.s_clrs for each part: part 1 uses row 1,
					// part 2 uses row 0 and part 3 uses row 2, while part 0 uses a sprite instead
					// of a colour.
					int output = (i == 3 ? 2 : (i == 1 ? 1 : 0));
						// A missing palette row or an out-of-range value leaves that image's
						// colour unchanged.
						if(database.s_clrs == null
						|| database.s_clrs.Length <= output
						|| database.s_clrs[output] == null || database.s_clrs[output]._clr == null
						|| database.s_clrs[output]._clr.Length <= num){continue;}
						i_typ[i].color = database.s_clrs[output]._clr[num];
						// Other
							if(i == 1 && i_typ[0] != null){i_typ[0].color = i_typ[i].color;}
							if(i == 2 && i_skn != null){i_skn.color = i_typ[i].color;}
							if(i == 3 && i_eye != null){i_eye.color = i_typ[i].color;}
				}
			}
	}
	private void Subs_Check(int _n)
	{
		// Sound 2 plays only when the selection actually moves.
		if(_num != _n){database.Play_Sfx(2);}
		_num = _n;
		if(o_chk == null){return;}
		for(int i=0; i<o_chk.Length; i++)
		{
			if(o_chk[i] == null){continue;}
			o_chk[i].SetActive(i == _num);
		}
	}
	
// Button
	public void Button_Up(bool _down)
	{
		if(_set == null || _set.Length <= _num){return;}
		database.Play_Sfx(1);
			_set[_num] += _down ? -1 : 1;
			Loop_Range(ref _set[_num]);// Sup
		Gold_Check();
		Subs_On();
	}	
	/// <summary>
	/// Because _num is set before Subs_Check, Subs_Check sees no change and plays no selection
	/// sound, so only the step sound from Button_Up plays.
	/// </summary>
	public void Button_Up(int _n){_num = _n; Subs_Check(_n); Button_Up(false);}
	public void Button_Down(int _n){_num = _n;  Subs_Check(_n); Button_Up(true);}
	public void Event_Check(int _n){Subs_Check(_n);}
	// Final
		private void Gold_Check()
		{
			if(_set == null){return;}
			_gld = 0;
			for(int i=0; i<_set.Length; i++)
			{
				int output = 0;
					switch(i)
					{
						default: output = database._bas.i_har; break;
						case 1: output = database._bas.c_har; break;
						case 2: output = database._bas.c_skn; break;
						case 3: output = database._bas.c_ppl; break;
					}
					// Each value that differs from the stored one costs 200, so changing parts 1
					// and 2 gives 400, and stepping a part back to its stored value lowers the
					// cost again.
					_gld += _set[i] != output ? 200 : 0;
			}
		}
		public void Button_Apply()
		{
			void Type_Input()
			{
				if(database._bas == null || _set == null || _set.Length <= 3){return;}
				database._bas.i_har = _set[0];
				database._bas.c_har = _set[1];
				database._bas.c_skn = _set[2];
				database._bas.c_ppl = _set[3];
			}

			Gold_Check();
			// When _bas is present, a zero cost passes whatever d_gld is, so applying with no
			// changes still writes back and shows notice 24.
			if(database._bas == null || (_gld > 0 && _gld > database._bas.d_gld))
			{
				database.Play_Sfx(4);
				database.Notice_On(18, "");
			}
			else
			{
				database.Play_Sfx(3);
				database._bas.d_gld -= _gld;
				Type_Input();
				database.Notice_On(24, "");
				if(database.o_ply != null){database.o_ply.Body_Load();}
				// After the write-back the stored values equal _set, so this returns the cost to 0
				// for the refreshed price label.
				Gold_Check();
				Subs_On();
			}
		}
		public void Button_Off()
		{
			gameObject.SetActive(false);// Base Off
			database._pause = false;
		}
	// 
		private void Loop_Range(ref int _c)
		{
			// The highest value for each part is 9 for part 0, then 15, 7 and 11 for parts 1 to 3.
			// The part comes from _num, so callers must pass _set[_num].
			int set = 9;// Base
				switch (_num)
				{
					case 1: set = 15; break;// Hair
					case 2: set = 7; break;// Skin
					case 3: set = 11; break;// Pupil
				}
				// Wraps past both ends; for part 2, 7 plus one becomes 0 and 0 minus one becomes
				// 7.
				_c = _c > set ? 0 : _c < 0 ? set : _c;
		}
}
