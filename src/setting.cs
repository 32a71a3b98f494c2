/*
 * Drives an options panel with five rows (effects volume, music volume, language, resolution,
 * fullscreen): up and down move the selection, and left and right change the selected value. Each
 * change clamps or wraps its counter, writes it into database._set, applies it to audio sources or
 * through database calls, and stores it in PlayerPrefs. Setting_On shows or hides the panel, and
 * when showing it reloads counters and labels from database._set. The panel hides itself in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class setting : MonoBehaviour
{
	//		Reference・・

	public database		database;			//		Database

	public Text			varSfx;				//		V_사운드
	public Text			varMsc;				//		V_배경음
	public Text			varLng;				//		V_언어
	public Text			varRes;				//		V_해상도

	public Image		varFul;				//		V_전체화면
	public Sprite		_max;				//		풀
	public Sprite		_min;				//		윈도우

	public GameObject[]	o_chk;				//		O_구분

	//		Variable・・

	private int			sizeSfx;			//		0 ~ 10	-	10단위
	private int			sizeMsc;			//		0 ~ 10	-	10단위
	private int			sizeLng;			//		0 ~ max
	private int			sizeRes;			//		0 ~ max
	private int			_num;				//		이벤트

	private bool		sizeFul;			//		풀스크린 여부

	//		System・・

	private void	Start()
	{
		if (database == null)
		{
			database	=	GameObject.FindWithTag("database").GetComponent<database>();
		}

		// The panel starts hidden and is opened through Setting_On.
		gameObject.SetActive(false);
	}
	private void	Update()
	{
		// The x key or a right-button release plays a sound and closes the panel.
		if (Input.GetKeyUp("x") || Input.GetMouseButtonUp(1))
		{
			database.Play_Sfx(1);

			Button_Back();
		}

		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			Option_Act(true);
		}

		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			Option_Act(false);
		}

		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			Option_Next(true);
		}

		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			Option_Next(false);
		}

		//		SubFunction・・
		void Option_Next(bool _back)
		{
			int	ch	=	_num	+ (_back ? -1 : 1);
				// Selection wraps: up from row 0 goes to row 4, and down from row 4 goes to row 0.
				ch	=	ch < 0 ? 4 : ch > 4 ? 0 : ch;

			Event_Option(ch);
		}
		void Option_Act(bool _back)
		{
			database.Play_Sfx(1);

			// Left arrow passes true, which lowers the value of the selected row.
			switch(_num)
			{
				case	0:	Button_Sfx(_back);	break;
				case	1:	Button_Msc(_back);	break;
				case	2:	Button_Lan(_back);	break;
				case	3:	Button_Res(_back);	break;
				case	4:	Button_Full();		break;
			}
		}
	}

	//		Function・・

	public	void	Event_Option(int j)
	{
		// The move sound plays only when the selection actually changes.
		if (_num != j)
		{
			database.Play_Sfx(2);
		}

		_num	=	j;

		if (o_chk == null)
		{
			return;
		}

		for	(int j0	=	0; j0	<	o_chk.Length; j0++)
		{
			if (o_chk[j0] == null) 
			{
				continue;
			}

			// Only the selected row's marker stays active.
			o_chk[j0].SetActive(j0	== _num);
		}
	}

	public	void	Setting_On(bool _on)
	{
		gameObject.SetActive(_on);

		if (_on)
		{
			Setting();
		}

		//		SubFunction・・
		void Setting()
		{
			//		데이터 불러오기・・

			_num		=	0;
			// _num is set first, so this call plays no move sound.
			Event_Option(_num);

			if (database._set == null)
			{
				return;
			}

			//		Reference・・
			sizeSfx		=	Mathf.RoundToInt(database._set._sfx		* 10f);

			if (varSfx != null)
			{
				varSfx.text	=	(((sizeSfx	* 10)).ToString())	+ "%";
			}

			sizeMsc		=	Mathf.RoundToInt(database._set._msc		* 10f);

			if (varMsc != null)
			{
				varMsc.text	=	(((sizeMsc	* 10)).ToString())	+ "%";
			}

			sizeLng		=	database._set._lng;

			if (varLng != null)
			{
				varLng.text	=	database._lng[sizeLng];
			}

			sizeFul		=	(database._set._ful	==	0 ? false : true);

			if (varFul != null)
			{
				varFul.sprite	=	sizeFul ? _max : _min;
			}

			sizeRes		=	database._set._res;

			if (varRes != null)
			{
				// The resolution index is shown one-based, so index 0 reads "1x".
				varRes.text	=	((sizeRes	+ 1).ToString()) + "x";
			}
		}
	}

	public	void	Button_Sfx(bool _back)
	{
		sizeSfx	+=	(_back ? -1 : 1);

		Set_Sfx();

		//		SubFunction・・
		void Set_Sfx()
		{
			// The counter is clamped before the null check, so it stays within 0 to 10 even when
			// no settings object exists.
			sizeSfx	=	Mathf.Clamp(sizeSfx, 0, 10);	//		int 고정 간격

			if (database._set == null)
			{
				return;
			}

			database._set._sfx	=	Mathf.Clamp(sizeSfx	/	10f,	0f,	1f);	//		float 조정

			if (varSfx != null)
			{
				varSfx.text	=	(((sizeSfx	* 10)).ToString())	+ "%";
			}

			//		설정 외 조정
			if (database.p_sfx != null)	//		Database의 효과음 조정
			{
				for	(int j0	=	0; j0	<	database.p_sfx.Length; j0++)
				{
					// Each effects source gets the new volume right away.
					database.p_sfx[j0].volume	=	database._set._sfx;
				}
			}

			//		저장 파트
			PlayerPrefs.SetFloat("sss_sfx",	database._set._sfx);
		}
	}
	public	void	Button_Msc(bool _back)
	{
		sizeMsc	+=	(_back ? -1 : 1);

		Set_Msc();

		//		SubFunction・・
		void Set_Msc()
		{
			sizeMsc	=	Mathf.Clamp(sizeMsc, 0, 10);	//		int 고정 간격

			if (database._set == null)
			{
				return;
			}

			database._set._msc	=	Mathf.Clamp(sizeMsc	/	10f,	0f,	1f);	//		float 조정

			if (varMsc != null)
			{
				varMsc.text	=	(((sizeMsc	* 10)).ToString())	+ "%";
			}

			//		설정 외 조정
			if (database.p_msc != null)
			{
				database.p_msc.volume	=	database._set._msc;
			}

			//		저장 파트
			PlayerPrefs.SetFloat("sss_msc",	database._set._msc);
		}
	}
	public	void	Button_Lan(bool _back)
	{
		sizeLng	+=	(_back ? -1 : 1);

		Set_Lan();

		//		SubFunction・・
		void Set_Lan()
		{
			//		설정 외 조정 - 텍스트 로드

			if (database._lng == null)
			{
				return;
			}

			// The language index wraps in both directions, unlike resolution, which is clamped.
			sizeLng	=	sizeLng < 0 ? database._lng.Length	- 1 : sizeLng >= database._lng.Length ? 0 : sizeLng;

			if (varLng != null)
			{
				varLng.text		=	database._lng[sizeLng];
			}

			if (database._set == null)
			{
				return;
			}

			database._set._lng	=	sizeLng;
			
			//		파일 저장 -> playerprefs
			PlayerPrefs.SetInt("sss_lng",	database._set._lng);

			// Strings are reloaded only after the new index is stored and saved.
			database.Load_String();
		}
	}
	public	void	Button_Full()
	{
		sizeFul	=	!sizeFul;

		Set_Ful();
		
		//		SubFunction・・
		void Set_Ful()
		{
			if	(varFul != null)
			{
				// The icon follows the toggle even when no settings object exists.
				varFul.sprite	=	sizeFul ? _max : _min;
			}

			if (database._set == null)
			{
				return;
			}

			database._set._ful	=	(sizeFul ? 1 : 0);

			//		설정 외 조정 - 해상도 보정 옵션 실행
			
			PlayerPrefs.SetInt("sss_ful",	database._set._ful);	//		저장

			database.Resolution_Apply();
		}
	}
	public	void	Button_Res(bool _back)
	{
		sizeRes	+=	(_back ? -1 : 1);

		Set_Res();

		//		SubFunction・・
		void Set_Res()
		{
			if (database.p_res == null)
			{
				return;
			}

			// Clamped to the available resolutions, so pressing past either end leaves the index
			// unchanged.
			sizeRes	=	Mathf.Clamp(sizeRes,	0,	database.p_res.Length	- 1);

			if (database._set	==	null)
			{
				return;
			}

			database._set._res	=	sizeRes;

			if	(varRes != null)
			{
				varRes.text	=	((sizeRes	+ 1).ToString())	+ "x";
			}

			//		설정 외 조정 - 해상도 보정 옵션 실행
			
			PlayerPrefs.SetInt("sss_res",	database._set._res);	//		저장
			
			database.Resolution_Apply();
		}
	}

	public	void	Button_Back()
	{
		Setting_On(false);
	}
}
