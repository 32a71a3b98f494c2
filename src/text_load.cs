/*
 * Puts a localized string into the attached Text: database.Text_Load(_number, _type) followed by
 * _add. FixedUpdate polls, and the text is rebuilt only when the language index in database._set
 * differs from the one last applied. The first attempt is also scheduled 0.16 seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class text_load : MonoBehaviour
{
	private database		database;			//		Database
	private Text			_text;

	public	int				_type	=	0;	//		0 - Basic, 1 - Data, 2 - Notice, 3 - Dialog, 4 - Detail, 5 - Item

	public	int				_number	=	0;	//		문자열 번호

	public	string			_add;

	/// <summary>
	/// -1 marks that no language has been applied, so the first check with settings present always
	/// loads.
	/// </summary>
	private int				_lng	=	-1;

	private void	Start()
	{
		if (database == null)
		{
			database	=	GameObject.FindWithTag("database").GetComponent<database>();
		}

		_text		=	GetComponent<Text>();

		_lng		=	-1;

		Invoke("Text_Load",	0.16f);
	}
	private void	FixedUpdate()
	{
		Text_Load();
	}
	private void	Text_Load()
	{
		if (_text == null)
		{
			return;
		}

		if (database._set == null)
		{
			return;
		}

		if (_lng == database._set._lng)
		{
			return;
		}

		_lng	=	database._set._lng;

		_text.text	=	database.Text_Load(_number, _type)	+ _add;
	}
}
