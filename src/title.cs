/*
 * Runs the title menu: four entries chosen with up and down and confirmed with z, each routed to a
 * database call (new game, continue, settings, quit). All keyboard input is ignored while the
 * save, settings or fade object is active, so those screens keep the keys to themselves.
 */
using UnityEngine;

public class title : MonoBehaviour
{
	//		Reference・・

	public database		database;			//		Database

	public GameObject[]	o_chk;				//		O_구분

	//		Variable・・

	private int			_num;				//		이벤트

	//		System・・

	private void	Start()
	{
		if (database == null)
		{
			database	=	GameObject.FindWithTag("database").GetComponent<database>();
		}
	}
	private void	Update()
	{
		if ((database.o_sav != null		&&	database.o_sav.gameObject.activeSelf == true)
		||	(database.o_set != null		&&	database.o_set.gameObject.activeSelf == true)
		||	(database.o_fad != null		&&	database.o_fad.gameObject.activeSelf == true))
		{
			return;
		}

		if (Input.GetKeyUp("z"))
		{
			Option_Act();
		}

		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			Option_Next(true);
		}

		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			Option_Next(false);
		}
	}

	//		Function・・

	private void	Option_Next(bool _back)
	{
		int	ch	=	_num	+ (_back ? -1 : 1);
		// Selection wraps between entries 0 and 3.
		ch	=	ch < 0 ? 3 : ch > 3 ? 0 : ch;

		Event_Option(ch);
	}
	public	void	Event_Option(int j)
	{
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

			o_chk[j0].SetActive(j0	== _num);
		}
	}
	public	void	Option_Act()
	{
		switch(_num)
		{
			// A new game resets state through database and then hides the title.
			case	0:	database.Basic_Reset();		//		새로하기
						database.Title_On(false);

						database.Play_Sfx(1);	return;

			// Continue opens the save screen; its break has the same effect as the other cases'
			// return.
			case	1:	database.Save_On(true);		//		이어하기

						database.Play_Sfx(1);	break;

			case	2:	database.Setting_On();		//		설정

						database.Play_Sfx(1);	return;

			case	3:	Button_Quit();				//		종료

						database.Play_Sfx(1);	return;
		}
	}

	public	void	Title_On(bool _on)
	{
		// Selection goes back to the first entry before the visibility change, with no move sound.
		_num	=	0;
		Event_Option(_num);
		
		gameObject.SetActive(_on);
	}

	public	void	Button_Quit()
	{
		// Quitting goes through a confirmation built from a loaded string; Application.Quit is
		// passed as the callback.
		database.Caution_On(database.Text_Load(41, 2),	Button_Quit_);

		//		SubFunction・・
		void Button_Quit_()
		{
			Application.Quit();
		}
	}
}
