/*
 * Moves a scroll handle (rc_scroll) inside a track (rc_bar) by mouse drag and by mouse wheel, and
 * maps the handle's position onto an offset of move_obj. Positions are always clamped to limits
 * from Output_MaxMin, and Scroll_Max turns the clamped position into the content offset. Each
 * frame, Update drags the handle while a press that began on this object is held, resizes the
 * handle from the ratio of visible to total elements, and applies wheel input while _wheel is set.
 * It then clears this object's EventTrigger entries and passes fresh pointer handlers to
 * database.Event_Input. Pointer coordinates (p_viw, p_wrl) and the camera come from database.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class scroll : MonoBehaviour
{
	//		Reference・・

	public database		database;				//		Database
	public RectTransform	rc_bar;				//		스크롤 바필요
	public RectTransform	rc_scroll;			//		스크롤 통 필요
	public RectTransform	move_obj;			//		스크롤 이동필요

	//		Variable・・

	public RectTransform	mask_obj;			//		스크롤 마스크 필요

	public float			s_count;			//		스크롤 요소 개수
	public float			s_one;				//		스크롤 약수
	public float			s_speed;			//		휠값 속도

	public RectTransform	wheel_obj;			//		스크롤 휠 이벤트 오브젝트

	public bool				b_x;				//		X축 기준 계산 - 가로 이동
	public bool				b_y;				//		Y축 기준 계산 - 세로 이동
	public bool				b_fix;				//		고정모드 설정
	public bool				b_size;				//		사이즈 고정모드

	public bool				wheel_space;		//		스크롤 휠 범위 강제 설정

	//		Optional・・

	private EventTrigger	_trigger;

	[HideInInspector]
	public bool				_wheel	=	false;	//		스크롤 휠 조작 가능?

	[HideInInspector]
	public UnityAction		_action;			//		추가 액션

	/// <summary>
	/// Set by a pointer-down on this object and cleared on mouse release; while it is true, Update
	/// drags the handle.
	/// </summary>
	private bool			_check	=	false;
	/// <summary>
	/// Visible element count, computed in Scroll_Size as mask length divided by s_one; it keeps its
	/// last value when no mask is set or s_one is not positive.
	/// </summary>
	private float			s_count_m;
	/// <summary>
	/// Last track size seen by Scroll_Size; a change triggers Scroll_Reset.
	/// </summary>
	private float			_xsave;
	private float			_ysave;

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
		// The release is checked before the held test, so a drag stops on the frame the button
		// comes up.
		if (Input.GetMouseButtonUp(0))
		{
			if (_check == true)
			{
				_check	=	false;
			}
		}

		if (Input.GetMouseButton(0))
		{
			if (_check == true)
			{
				if (b_x)
				{
					// The raw p_viw component is passed as the position; Scroll_Move_x and
					// Scroll_Move_y rescale it into anchored units.
					Scroll_Move(true,	database.p_viw.x);
				}

				if (b_y)
				{
					Scroll_Move(false,	database.p_viw.y);
				}
			}
		}

		if (b_size == false)
		{
			if (rc_bar != null && rc_scroll != null)
			{
				Scroll_Size();
			}
		}

		if	(_wheel == true)
		{
			if (b_x)
			{
				Scroll_Wheel(true);
			}

			if (b_y)
			{
				Scroll_Wheel(false);
			}
		}

		// Runs after the wheel block, so its hit test decides next frame's wheel input and
		// overrides what PointerEnter and PointerExit set.
		if (wheel_space)
		{
			Wheel_Setting();
		}

		// Runs every frame: the extra action is invoked and the trigger list is cleared before the
		// handlers are handed over again.
		Setting();
	}

	//		Function・・

	public	void	EventWheel(bool _b)
	{
		_wheel	=	_b;
	}

	private void	Wheel_Setting()
	{
		if (wheel_obj == null)
		{
			return;
		}

		Vector2	pos	=	wheel_obj.transform.position;
		// Half-extents of the hit box are the rect size times 0.015625; a 128 by 64 rect gives 2
		// by 1 around the object's world position.
		Vector2	size	=	new Vector2(wheel_obj.rect.width	* 0.015625f, wheel_obj.rect.height	* 0.015625f);

		Vector2	max	=	pos + size;
		Vector2	min	=	pos - size;

		// Strict comparisons, so a pointer exactly on the box edge does not count as inside.
		_wheel	=	database.p_wrl.x < max.x && database.p_wrl.x > min.x && database.p_wrl.y < max.y && database.p_wrl.y > min.y;
	}
	private void	Setting()
	{
		if (_action != null)
		{
			_action();
		}

		_trigger	=	gameObject.GetComponent<EventTrigger>();

		if	(_trigger != null)
		{
			_trigger.triggers.Clear();
		}

		database.Event_Input(ref _trigger,	gameObject,	EventTriggerType.PointerDown,	delegate (BaseEventData data)
		{
			PointerDown((PointerEventData)data);
		});
		database.Event_Input(ref _trigger,	gameObject,	EventTriggerType.PointerEnter,	delegate (BaseEventData data)
		{
			PointerEnter((PointerEventData)data);
		});
		database.Event_Input(ref _trigger,	gameObject,	EventTriggerType.PointerExit,	delegate (BaseEventData data)
		{
			PointerExit((PointerEventData)data);
		});
	}

	private void	PointerDown(PointerEventData data)
	{
		_check	=	true;
	}
	private void	PointerEnter(PointerEventData data)
	{
		EventWheel(true);
	}
	private void	PointerExit(PointerEventData data)
	{
		EventWheel(false);
	}
	private void	Scroll_Wheel(bool _x)
	{
		float	size	=	1f;
				// The step factor always comes from the handle's height, even on the horizontal
				// axis; a 400 high handle gives 2.
				size	=	rc_scroll.sizeDelta.y	/	200;

		float	max;
		float	min;

		Output_MaxMin(out max, out min, _x);

		if (_x)
		{
			// The horizontal step uses ten times the vertical multiplier; vertically, wheel 0.1
			// with size 2 and s_speed 1 moves 0.1*200*2 = 40 units.
			float	loc_x	=	rc_scroll.anchoredPosition.x + Input.GetAxis("Mouse ScrollWheel") * 2000 * size * s_speed;

			// Out-of-range positions snap to the limit, and the other axis is set to 0.
			if (loc_x >= max)
			{
				rc_scroll.anchoredPosition		=	new Vector3(max,	0f,	0f);
			}
			else
			if (loc_x <= min)
			{
				rc_scroll.anchoredPosition		=	new Vector3(min,	0f,	0f);
			}
			else
			{
				rc_scroll.anchoredPosition		=	new Vector2(loc_x,	0f);
			}
		}
		else
		{
			float	loc_y	=	rc_scroll.anchoredPosition.y + Input.GetAxis("Mouse ScrollWheel") * 200 * size * s_speed;

			if (loc_y >= max)
			{
				rc_scroll.anchoredPosition		=	new Vector3(0f,	max,	0f);
			}
			else
			if (loc_y <= min)
			{
				rc_scroll.anchoredPosition		=	new Vector3(0f,	min,	0f);
			}
			else
			{
				rc_scroll.anchoredPosition		=	new Vector2(0f,	loc_y);
			}
		}

		// In fixed mode the handle moves but move_obj is left where it is.
		if (b_fix)
		{
			return;
		}

		Scroll_Max(_x, max, min);
	}

	public	void	Scroll_Size()
	{
		if (rc_bar == null || rc_scroll == null)
		{
			return;
		}

		float	width	=	rc_bar.rect.width;
		float	height	=	rc_bar.rect.height;

		if (mask_obj != null)
		{
			if (s_one > 0f)
			{
				if (b_x)
				{
					s_count_m	=	mask_obj.rect.width	/ s_one;
				}
				else
				{
					s_count_m	=	mask_obj.rect.height	/ s_one;
				}
			}
		}

		// The handle shrinks only when there are more elements than fit; for s_count 20, s_count_m
		// 5 and a 300 high track, it becomes 75 high.
		if (s_count >= s_count_m && s_count != 0)
		{
			if (b_x)
			{
				width	=	(s_count_m / s_count)	* width;
			}
			else
			{
				height	=	(s_count_m / s_count)	* height;
			}
		}

		// Returns before the handle is resized and before the size-change check, so Scroll_Reset
		// is not triggered from here.
		if (b_size)
		{
			return;
		}

		if (b_x)
		{
			rc_scroll.sizeDelta	=	new Vector2(width,		rc_scroll.sizeDelta.y);
		}

		if (b_y)
		{
			rc_scroll.sizeDelta	=	new Vector2(rc_scroll.sizeDelta.x,	height);
		}

		// _xsave starts at 0, so the first call with a non-zero track size also resets the handle.
		if (Mathf.Approximately(_xsave, rc_bar.rect.width) == false
		||	Mathf.Approximately(_ysave, rc_bar.rect.height) == false)
		{
			_xsave		=	rc_bar.rect.width;
			_ysave		=	rc_bar.rect.height;

			// Scroll_Reset calls Scroll_Size again; the saved sizes already match here, so there is
			// no second reset.
			Scroll_Reset();
		}
	}
	public	void	Scroll_Reset()
	{
		// The handle is resized first so the limits below reflect its new size.
		Scroll_Size();

		float	max;
		float	min;

		// Limits are taken from the width on a horizontal-only bar, else from the height.
		Output_MaxMin(out max, out min, b_x && !b_y);

		if (b_x)
		{
			Scroll_Move_x(max, min, max);
		}

		if (b_y)
		{
			Scroll_Move_y(max, min, max);
		}

		Scroll_Max(b_x && !b_y, max, min);
	}
	/// <summary>
	/// With _anc true on the vertical axis, _pos is used directly as the anchored y instead of
	/// being rescaled.
	/// </summary>
	public	void	Scroll_Move(bool _x, float _pos, bool _anc = false)
	{
		if (rc_bar == null || rc_scroll == null)
		{
			return;
		}

		float	max;
		float	min;

		Output_MaxMin(out max, out min, _x);

		if (_x)
		{
			Scroll_Move_x(max, min, _pos);
		}
		else
		{
			Scroll_Move_y(max, min, _pos, _anc);
		}

		if (b_fix)
		{
			return;
		}

		Scroll_Max(_x, max, min);
	}
	private	void	Scroll_Max(bool _x, float _max, float _min)
	{
		// Distance the content can travel: hidden elements times s_one, so s_count 20, s_count_m 5
		// and s_one 40 give 600; it is 0 when everything fits.
		float	dist	=	(s_count - s_count_m)	* s_one;

		if (s_count_m	>	s_count)
		{
			dist	=	0;
		}

		float	nor;

		// A zero-length range yields 0 rather than a division by zero; this is the case when
		// Output_MaxMin falls back to 0 and 0.
		if (_max - _min	==	0)
		{
			nor	=	0;
		}
		else
		if	(_x)
		{
			// Horizontally nor runs from 0 at min to -1 at max, so the content moves left as the
			// handle moves right.
			nor	=	-(rc_scroll.anchoredPosition.x - _min) / (_max - _min);
		}
		else
		{
			// Vertically nor is 1 at min and 0 at max, so a handle at the top leaves move_obj at
			// 0.
			nor	=	1f - ((rc_scroll.anchoredPosition.y - _min) / (_max - _min));
		}

		//		값 연동 - max 101 기준

		if (move_obj != null)
		{
			if (_x)
			{
				move_obj.anchoredPosition	=	new Vector2(dist	*	nor, 0f);
			}
			else
			{
				move_obj.anchoredPosition	=	new Vector2(0f, dist	*	nor);
			}
		}
	}

	private	void	Scroll_Move_x(float _xmax, float _xmin, float _pos)
	{
		// The aspect factor and the bar's world x offset feed the mapping; _pos 0.5 gives (533 -
		// 533) * scr + ses, which is just the offset.
		float	scr	=	0.5625f	*	Screen.width	/	Screen.height;

		float	ses	=	0;

		ses	=	rc_bar.transform.position.x	*	-150;

		float	loc_x	=	(_pos * 1066	-	533) * scr + ses;

		if (loc_x >= _xmax)
		{
			rc_scroll.anchoredPosition	=	new Vector3(_xmax,	0f,	0f);
		}
		else
		if (loc_x <= _xmin)
		{
			rc_scroll.anchoredPosition	=	new Vector3(_xmin,	0f,	0f);
		}
		else
		{
			rc_scroll.anchoredPosition	=	new Vector3(loc_x,	0f,	0f);
		}
	}
	private	void	Scroll_Move_y(float _ymax, float _ymin, float _pos, bool _anc = false)
	{
		float	loc_y;

		if (_anc)
		{
			loc_y	=	_pos;
		}
		else
		{
			float	ses	=	0;

			// Without canvas and camera the offset stays 0; otherwise the bar's world-y distance
			// from the canvas is scaled by 192 over orthographicSize.
			if (database._canvas != null && database._camera)
			{
				ses				=	- (192f	/ database._camera.orthographicSize) * (rc_bar.transform.position.y - database._canvas.position.y);
			}

			// _pos 0.5 maps to 0 plus the offset, with 0 and 1 landing 192 units below and above
			// it.
			loc_y	=	_pos	*	384	-	192 + ses;
		}

		if (loc_y >= _ymax)
		{
			rc_scroll.anchoredPosition	=	new Vector3(0f,	_ymax,	0f);
		}
		else
		if (loc_y <= _ymin)
		{
			rc_scroll.anchoredPosition	=	new Vector3(0f,	_ymin,	0f);
		}
		else
		{
			rc_scroll.anchoredPosition	=	new Vector3(0f,	loc_y);
		}
	}

	public	void	Output_MaxMin(out float _max, out float _min, bool _x)
	{
		if (rc_bar == null || rc_scroll == null)
		{
			_max	=	0;
			_min	=	0;

			return;
		}

		if (_x)
		{
			// Limits are half the slack between track and handle, symmetric about 0; a 300 track
			// with a 75 handle gives 112.5 and -112.5.
			_max	=	(rc_bar.rect.width		* 0.5f) - (rc_scroll.rect.width		* 0.5f);
			_min	=	(-rc_bar.rect.width		* 0.5f) + (rc_scroll.rect.width		* 0.5f);
		}
		else
		{
			_max	=	(rc_bar.rect.height		* 0.5f) - (rc_scroll.rect.height	* 0.5f);
			_min	=	(-rc_bar.rect.height	* 0.5f) + (rc_scroll.rect.height	* 0.5f);
		}
	}
	public	void	Output_Percent(out float _per, bool _x)
	{
		if (_x)
		{
			float	max;
			float	min;

			Output_MaxMin(out max, out min, _x);

			// Yields 0 at min and 1 at max, rounded to three decimals.
			_per	=	(rc_scroll.anchoredPosition.x - min)	/ (max	- min);
			_per	=	Mathf.Round(_per * 1000)				* 0.001f;
		}
		else
		{
			float	max;
			float	min;

			Output_MaxMin(out max, out min, _x);

			_per	=	(rc_scroll.anchoredPosition.y - min)	/ (max	- min);
			_per	=	Mathf.Round(_per * 1000)				* 0.001f;
		}
	}
	public	void	Output_Y(out float _y)
	{
		_y	=	move_obj.anchoredPosition.y;
	}
}
