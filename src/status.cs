/*
 * Shows the player's figures from database._bas in an array of labels and refreshes them from
 * Update at most about every 0.04 seconds. Pressing C or calling Button_Status toggles two panels,
 * and Percent_On shows o_per depending on database.Item_Check(10).
 */
using UnityEngine;
using UnityEngine.UI;


public class status : MonoBehaviour
{
	public database database;
	public Text[] t_sta;
	public GameObject o_sho, o_stt, o_per;
	private float _t;

// Function
	void Start()
	{
		if(database == null){database = GameObject.FindWithTag("database").GetComponent<database>();}
		gameObject.SetActive(false);// Base Off
	}
	void Update()
	{
		State_Set();
		// Status
			if(Input.GetKeyUp(KeyCode.C))
			{
				Button_Status();
			}
	}

	public void Button_Status()
	{
		database.Play_Sfx(1);
		// Each of the two objects is flipped on its own, independent of the other's state.
		if(o_sho != null){o_sho.SetActive(!o_sho.activeSelf);}
		if(o_stt != null){o_stt.SetActive(!o_stt.activeSelf);}
	}
	public void State_Set()
	{
		_t += Time.deltaTime;
		// Frame times add up in _t, and only the frame that pushes the total past 0.04 seconds
		// refreshes the labels and restarts the count.
		if(_t > 0.04f){_t = 0f;}
		else{return;}

		if(database._bas == null || t_sta == null){return;}
		// Final Setting
			for(int i=0; i<t_sta.Length; i++)
			{
				if(t_sta[i] == null){continue;}
				// A label's index in t_sta picks the field it shows; labels past index 12 are left
				// untouched.
				switch(i)
				{
					// The custom format "#,###" prints nothing for zero, so zero is written
					// directly; 1234567 gives "1,234,567C".
					case 0: t_sta[i].text = (database._bas.d_gld == 0 ? database._bas.d_gld.ToString() : string.Format("{0:#,###}", database._bas.d_gld)) + "C"; break;
					case 1: t_sta[i].text = database._bas.d_cln.ToString(); break;
					case 2: t_sta[i].text = database._bas.d_eng.ToString(); break;
					case 3: t_sta[i].text = database._bas.s_eng.ToString(); break;
					case 4: t_sta[i].text = database._bas.d_str.ToString(); break;
					case 5: t_sta[i].text = database._bas.d_int.ToString(); break;
					case 6: t_sta[i].text = database._bas.d_reg.ToString(); break;
					case 7: t_sta[i].text = database._bas.s_cha.ToString(); break;
					case 8: t_sta[i].text = database._bas.d_exp.ToString(); break;
					case 9: t_sta[i].text = database._bas.d_pri.ToString() + "C"; break;
					case 10: t_sta[i].text = Mathf.RoundToInt(database._bas.d_per).ToString() + "%"; break;
					case 11: t_sta[i].text = database.Month_Out(database._bas.d_mon) + " / " + database._bas.d_day.ToString(); break;
					case 12: t_sta[i].text = database._bas.s_cln.ToString(); break;
				}
			}
	}
	public void Percent_On()
	{
		if(o_per == null){return;}
		o_per.SetActive(database.Item_Check(10));// Accessory
	}
}
