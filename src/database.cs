/*
 * Acts as the game's central hub. In Awake it runs a temporary encoder component's loaders, then
 * walks two-level prefab hierarchies to build sprite tables. In Start it resets the player state
 * in Basic and derives its stats, creates the audio sources, loads settings from PlayerPrefs and
 * applies them, and schedules the background music. Start runs after Awake, so Basic_Create can
 * use the clothing bonus rows in i_clt. Other components call into it to look up localized text
 * and sprites, play sounds, convert day counts to dates, and open UI windows.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Settings record. Set_Create fills it from PlayerPrefs, and Setting_Apply pushes it to the audio
/// sources, the screen and the loaded strings.
/// </summary>
[System.Serializable]
public class Sets
{
    /// <summary>
    /// Applied directly as AudioSource.volume on every source in p_sfx.
    /// </summary>
    public float _sfx; // 효과음
    public float _msc; // 배경음
    /// <summary>
    /// Index into database._lng, which selects the Data/&lt;language&gt;.Xml file to load.
    /// </summary>
    public int _lng; // 언어
    /// <summary>
    /// Index into database.p_res. The default is 3, which is 1024x576.
    /// </summary>
    public int _res; // 해상도
    /// <summary>
    /// A value of 1 means fullscreen at the monitor's resolution. Any other value means windowed.
    /// </summary>
    public int _ful; // 풀스크린
    public Sets() { }
}
/// <summary>
/// Player state. The s_ fields are base values and the d_ fields are current or derived values.
/// Basic_Reset sets the starting numbers, and Basic_Create recomputes the derived ones.
/// </summary>
[System.Serializable]
public class Basic
{
    public int s_day; // 진행일
    public int s_str; // 기초 근력
    public int s_int; // 기초 지력
    public int s_reg; // 기초 정력
    public int s_cha; // 기초 품위
    public int s_stk; // 기초 호감도
    
    public int s_eng; // 기초 활력
    public int s_cln; // 기초 청결
    public int d_eng; // 최종 활력
    public int d_gld; // 보유 코인
    public int d_exp; // 보유 경험치
    public int d_cln; // 보유 청결
    public int d_pri; // 호객 가격
    public int d_eat; // 보유 식량
    public int d_day; // 출력 일
    public int d_mon; // 출력 월
    public int d_str; // 최종 근력
    public int d_int; // 최종 지력
    public int d_reg; // 최종 정력
    /// <summary>
    /// Clamped to 1..90 in Basic_Create and then multiplied by 1.1 when item 6 is held, so it
    /// ranges from 1 to 99.
    /// </summary>
    public float d_per; // 적중률

    public int i_har; // 머리 모양
    public int i_clt; // 옷 타입
    public int i_bed; // 기상 연출
    public int c_skn; // 피부 타입
    public int c_har; // 머리 색상
    public int c_ppl; // 눈동자 색상
    public int c_clt; // 의상 색상
    /// <summary>
    /// Basic_Reset sizes these at 30, 20 and 5 entries.
    /// </summary>
    public int[] h_clt; // 옷 보유수
    public int[] h_itm; // 아이템 보유수
    public int[] h_har; // 색상 보유수
    public Basic() { }
}
[System.Serializable]
public class Strings
{
    public string[] _str; // 문자열
    public Strings() { }
}
/// <summary>
/// An integer row. For i_clt rows, entries 0..3 are the str, int, reg and cha bonuses used by
/// Basic_Create.
/// </summary>
[System.Serializable]
public class Ints
{
    public int[] _ints;
    public Ints() { }
}
[System.Serializable]
public class Vectors
{
    public string _name; // 대상
    public Vector2[] _vec; // 대상
    public Vectors() { }
}
[System.Serializable]
public class Vector3Ints
{
    public Vector3Int[] _inf;
    public Transform _pos;
    public Vector3Ints() { }
}

[System.Serializable]
public class Sprites_Array
{
    public string _name;
    public Sprites[] _spr;
    public Sprites_Array() { }
}

/// <summary>
/// Asset_Load_Main and Asset_Load fill _spr in reverse child order.
/// </summary>
[System.Serializable]
public class Sprites
{
    public string _name; // 대상
    public Sprite[] _spr; // 대상 [0], 표정 [1]
    public Sprites() { }
}

[System.Serializable]
public class Colors
{
    public string _name; // 대상
    public Color[] _clr; // 대상
    public Colors() { }
}

[System.Serializable]
public class Events
{
    public string _name;
    public Event_Object[] _obj;

    [System.Serializable]
    public class Event_Object
    {
        public GameObject _obj; // 대상
        public bool _act;
    }
}

/// <summary>
/// Every o_ field is an optional scene reference. Most wrapper methods below return quietly when
/// their reference is null.
/// </summary>
public class database : MonoBehaviour
{
    // Editor_Component
    [HeaderAttribute("오브젝트")]
    public notice o_ntc;
    public tout o_tot;
    public status o_stt;
    public store o_str;
    public salon o_sln;
    public save o_sav;
    public caution o_ctn;
    public player o_ply;
    public Fade o_fad;
    public title o_ttl;
    public setting o_set;
    public GameObject o_obj;
    [HeaderAttribute("서브")]
    public Camera _camera;
    public Transform _canvas;

    // 대상
    [HeaderAttribute("스프라이드")]
    public GameObject[] psb_main; // 본체 스프라이드
    public GameObject[] psb_clth; // 옷 스프라이드
    public TextAsset ast_vec; // 좌표 파일
    public TextAsset ast_clr; // 색상 파일
    public Material[] s_mtrl; // 지우기

    [HeaderAttribute("사운드")]
    public AudioClip[] c_sfx;
    public AudioClip c_msc;

    /// <summary>
    /// A pool of ten sources is created by Set_Create when the array is empty. Play_Sfx uses the
    /// first idle one.
    /// </summary>
    [HideInInspector] public AudioSource[] p_sfx; // 효과음
    [HideInInspector] public AudioSource p_msc; // 배경음

    // 본체 소스 타입
    [HideInInspector] public Sprites[] s_base; // 본체 기본 이미지
    [HideInInspector] public Sprites[] s_face; // 본체 얼굴 이미지
    [HideInInspector] public Sprites[] s_man; // 행인 이미지
    [HideInInspector] public Sprites_Array[] s_clth; // 의상 이미지

    // 위치 불러오기
    [HideInInspector] public Vectors[] v_pose; // 포즈 좌표
    [HideInInspector] public Vectors[] v_man; // 행인 좌표

    // 색상 불러오기
    [HideInInspector] public Colors[] s_clrs; // 피부
    [HideInInspector] public Colors[] s_clrc; // 의상

    // 정수 불러오기
    [HideInInspector] public Ints[] i_clt; // 의상의 보정치
    [HideInInspector] public Ints[] i_itm; // 아이템의 보정치

    // 기능
    [HideInInspector] public Sets _set; // 게임 설정
    [HideInInspector] public string[] _lng; // 언어
    [HideInInspector] public Strings[] _str; // 문자열
    public Basic _bas; // 기본 정보
    /// <summary>
    /// Viewport coordinates, 0..1 across the camera, refreshed every frame by Update_Camera.
    /// </summary>
    [HideInInspector] public Vector3 p_viw; // 마우스 위치
    [HideInInspector] public Vector3 p_wrl; // 마우스 월드
    [HideInInspector] public bool _pause; // 창 표시 중에 일시 중지
    [HideInInspector] public bool _mouse; // 정력 연출에서 사용

    // 타이머
    private float t_sfx;

    // 상수
    public static Vector2Int[] p_res = new Vector2Int[] {
        new Vector2Int(640, 360) , new Vector2Int(800, 450), new Vector2Int(960, 540), new Vector2Int(1024, 576), new Vector2Int(1280, 720), new Vector2Int(1600, 900), new Vector2Int(1920, 1080)
    };

    /// <summary>
    /// The encoder runs first, then the main sprite tables are built, then the clothing tables.
    /// </summary>
    private void Awake()
    {
        void Editor_Load()
        {
            // The encoder is added only for loading. It is given this instance, runs its loaders,
            // and is destroyed at once.
            encoder _inout = gameObject.AddComponent<encoder>();
            if (_inout == null) { return; }
            _inout.database = this;
            _inout.Load_Item("data");
            _inout.Input_Vector();
            _inout.Input_Color();
            Destroy(_inout);
        }
        // Each child of a root becomes one Sprites entry named after that child. Its _spr holds
        // the SpriteRenderer sprites of the grandchildren. A grandchild with no renderer leaves a
        // null slot.
        void Asset_Load_Main()
        {
            if (psb_main == null)
            {
                return;
            }
            for (int _num = 0; _num < psb_main.Length; _num++)
            {
                if (psb_main[_num] == null)
                {
                    continue;
                }
                Sprites[] sprites = new Sprites[psb_main[_num].transform.childCount];
                for (int _num_ = 0; _num_ < psb_main[_num].transform.childCount; _num_++)
                {
                    // Children are read from last to first, so for children A, B, C the entry at
                    // index 0 is C.
                    int _k = psb_main[_num].transform.childCount - 1 - _num_;
                    Transform _tr = psb_main[_num].transform.GetChild(_k);
                    if (_tr == null)
                    {
                        continue;
                    }
                    sprites[_num_] = new Sprites();
                    sprites[_num_]._name = _tr.name;
                    sprites[_num_]._spr = new Sprite[_tr.childCount];
                    for (int b = 0; b < _tr.childCount; b++)
                    {
                        int _k_ = _tr.childCount - 1 - b;
                        Transform _tr_ = _tr.GetChild(_k_);
                        if (_tr_ == null)
                        {
                            continue;
                        }
                        SpriteRenderer _sr = _tr_.GetComponent<SpriteRenderer>();
                        if (_sr == null)
                        {
                            continue;
                        }
                        sprites[_num_]._spr[b] = _sr.sprite;
                    }
                }
                if (psb_main[_num].name == "b00_base")
                {
                    s_base = sprites;
                }
                else if (psb_main[_num].name == "b01_face")
                {
                    s_face = sprites;
                }
                else if (psb_main[_num].name == "b02_man")
                {
                    s_man = sprites;
                }
            }
        }
        // Each s_clth slot matches its psb_clth index. A null prefab leaves that slot null, and
        // the same reverse-order walk fills each group.
        void Asset_Load()
        {
            if (psb_clth == null)
            {
                return;
            }
            s_clth = new Sprites_Array[psb_clth.Length];
            for (int _num = 0; _num < psb_clth.Length; _num++)
            {
                if(psb_clth[_num] == null)
                {
                    continue;
                }
                s_clth[_num] = new Sprites_Array();
                s_clth[_num]._name = psb_clth[_num].name;
                s_clth[_num]._spr = new Sprites[psb_clth[_num].transform.childCount];
                for (int _num_ = 0; _num_ < psb_clth[_num].transform.childCount; _num_++)
                {
                    int _k = psb_clth[_num].transform.childCount - 1 - _num_;
                    Transform _tr = psb_clth[_num].transform.GetChild(_k);
                    if (_tr == null)
                    {
                        continue;
                    }
                    s_clth[_num]._spr[_num_] = new Sprites();
                    s_clth[_num]._spr[_num_]._name = _tr.name;
                    s_clth[_num]._spr[_num_]._spr = new Sprite[_tr.childCount];
                    for (int b = 0; b < _tr.childCount; b++)
                    {
                        int _k_ = _tr.childCount - 1 - b;
                        Transform _tr_ = _tr.GetChild(_k_);
                        if (_tr_ == null)
                        {
                            continue;
                        }
                        SpriteRenderer _sr = _tr_.GetComponent<SpriteRenderer>();
                        if (_sr == null)
                        {
                            continue;
                        }
                        s_clth[_num]._spr[_num_]._spr[b] = _sr.sprite;
                    }
                }
            }
        }
        Editor_Load();
        Asset_Load_Main();
        Asset_Load();
    }
    /// <summary>
    /// Basic_Reset runs before the audio and settings exist. Music is started one second later by
    /// name through Invoke, and o_obj stays hidden until Title_On(false) shows it.
    /// </summary>
    private void Start()
    {
        Basic_Reset();
        Set_Create();
        Invoke("Play_Music", 1.0f);

        if (o_obj != null)
        {
            o_obj.SetActive(false);
        }
    }
    private void Update()
    {
        Update_Camera();
        if (t_sfx > 0)
        {
            t_sfx -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Returns early without a camera, leaving the last mouse positions in place.
    /// </summary>
    private void Update_Camera()
    {
        if(_camera == null)
        {
            return;
        }
        p_viw = _camera.ScreenToViewportPoint(Input.mousePosition);
        p_wrl = _camera.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// Sources are created only when missing, so a second call reuses them. Load_Language must run
    /// before the language default is chosen.
    /// </summary>
    private void Set_Create()
    {
        if(_set == null)
        {
            _set = new Sets();
        }
        if (p_sfx == null || p_sfx.Length == 0)
        {
            p_sfx = new AudioSource[10];
            for (int _num = 0; _num < p_sfx.Length; _num++)
            {
                p_sfx[_num] = gameObject.AddComponent<AudioSource>();
            }
        }
        if(p_msc == null)
        {
            p_msc = gameObject.AddComponent<AudioSource>();
            p_msc.loop = true;
        }
        Load_Language();
        int _temp = 0;
        // With no saved language, the default becomes the index in _lng whose name equals the
        // system language enum name. If none matches, or _lng is null, it stays 0.
        if(!PlayerPrefs.HasKey("sss_lng") && _lng != null)
        {
            for(int _num = 0; _num < _lng.Length; _num++)
            {
                if(_lng[_num] == Application.systemLanguage.ToString())
                {
                    _temp = _num;
                    break;
                }
            }
        }
        // The defaults are both volumes at 0.5, resolution index 3 and fullscreen on.
        Pref_Load_Float(ref _set._sfx, 0.5f, "sss_sfx");
        Pref_Load_Float(ref _set._msc, 0.5f, "sss_msc");
        Pref_Load_Int(ref _set._lng, _temp, "sss_lng");
        Pref_Load_Int(ref _set._res, 3, "sss_res");
        Pref_Load_Int(ref _set._ful, 1, "sss_ful");
        Setting_Apply();
    }

    // 저장된 실수 설정 불러오기, 없으면 기본값
    internal static void Pref_Load_Float(ref float _f, float _def, string _name)
    {
        if (PlayerPrefs.HasKey(_name))
        {
            _f = PlayerPrefs.GetFloat(_name);
            return;
        }
        _f = _def;
    }
    // 저장된 정수 설정 불러오기, 없으면 기본값
    internal static void Pref_Load_Int(ref int _f, int _def, string _name)
    {
        if (PlayerPrefs.HasKey(_name))
        {
            _f = PlayerPrefs.GetInt(_name);
            return;
        }
        _f = _def;
    }

    // 게임 설정을 적용
    public void Setting_Apply()
    {
        if (p_sfx != null)
        {
            for (int _num = 0; _num < p_sfx.Length; _num++)
            {
                p_sfx[_num].volume = _set._sfx;
            }
        }
        if (p_msc != null)
        {
            p_msc.volume = _set._msc;
        }
        Resolution_Apply();
        Load_String();
    }

    // 해상도 적용
    public void Resolution_Apply()
    {
        if (p_res == null || _set == null)
        {
            return;
        }
        int _temp_x = 640;
        int _temp_y = 360;
        if (_set._ful == 1)
        {
            _temp_x = Screen.currentResolution.width;
            _temp_y = Screen.currentResolution.height;
        }
        else if (p_res != null && _set._res < p_res.Length)
        {
            _temp_x = p_res[_set._res].x;
            _temp_y = p_res[_set._res].y;
        }
        Screen.SetResolution(_temp_x, _temp_y, _set._ful == 1);
        // The camera rect is fixed a little later so the new resolution can take effect before
        // Screen.width and Screen.height are read.
        Invoke("Resolution_Apply_", 0.02f);
    }
    /// <summary>
    /// Fits a 16:9 view into the window with bars. At 1280x1024 the ratio is 1.25/1.778 = 0.703, so
    /// the height becomes 0.703 with y 0.148 (bars top and bottom). At 2560x1080 the ratio is
    /// 1.333, so the width becomes 0.75 with x 0.125.
    /// </summary>
    private void Resolution_Apply_()
    {
        if (_camera == null)
        {
            return;
        }
        float _ratioWH = 1.7777778f;
        float _ratio = (float)Screen.width / Screen.height / _ratioWH;
        if (_ratio < 1.0f)
        {
            Rect _rectScale = _camera.rect;
            _rectScale.width = 1.0f;
            _rectScale.height = _ratio;
            _rectScale.x = 0.0f;
            _rectScale.y = (1.0f - _ratio) / 2.0f;
            _camera.rect = _rectScale;
        }
        else
        {
            float _width = 1.0f / _ratio;
            Rect _rectScale = _camera.rect;
            _rectScale.width = _width;
            _rectScale.height = 1.0f;
            _rectScale.x = (1.0f - _width) / 2.0f;
            _rectScale.y = 0.0f;
            _camera.rect = _rectScale;
        }
    }

    // 게임 시작 및 인게임 돌입 시 반드시 실행
    public void Basic_Reset()
    {
        _bas = new Basic();
        _bas.s_eng = 100;
        _bas.d_eng = 100;
        _bas.d_gld = 200;
        _bas.d_cln = 100;
        _bas.d_pri = 20;
        _bas.s_day = 1;

        _bas.h_clt = new int[30];
        // Clothing slot 0 starts at a count of 2.
        _bas.h_clt[0] = 2;
        _bas.h_itm = new int[20];
        _bas.h_har = new int[5];

        if (o_ply != null)
        {
            o_ply.Body_Load();
        }
        Basic_Create();
    }
    /// <summary>
    /// Derives the final stats from the base stats plus the current outfit's bonus row. Worked
    /// example with all base stats 0, d_int 10, d_exp 25, d_cln 50, d_pri 20 and no bonuses: _eta
    /// is 23, s_cha = round(27 × 0.8) = 22, _pri_max is 140, and d_per is clamped from 96 to 90.
    /// </summary>
    public void Basic_Create()
    {
        if(_bas == null)
        {
            return;
        }
        // Stays all zeros when there is no i_clt row for the current outfit. A shorter row fills
        // only its own entries.
        int[] _plus_status = new int[4];
        if (i_clt != null && i_clt.Length > _bas.i_clt &&
            i_clt[_bas.i_clt] != null && i_clt[_bas.i_clt]._ints != null)
        {
            for (int _num = 0; _num < i_clt[_bas.i_clt]._ints.Length && _num < _plus_status.Length; _num++)
            {
                _plus_status[_num] = i_clt[_bas.i_clt]._ints[_num];
            }
        }

        _bas.d_str = _bas.s_str + _plus_status[0];
        _bas.d_int = _bas.s_int + _plus_status[1];
        _bas.d_reg = _bas.s_reg + _plus_status[2];

        // The cleanliness cap is 100 plus the final d_reg, so cleanliness held above a lowered cap
        // is cut down below.
        int _max = 100 + _bas.d_reg;

        // Maximum energy is 100 plus twice the final strength. d_eng is not changed here.
        _bas.s_eng = 100 + _bas.d_str * 2;
        _bas.s_cln = _max;
        _bas.d_cln = Mathf.Min(_bas.d_cln, _bas.s_cln);

        // 경험치 10 단위로 단계 구분 (최대 9단계), 단계 내부는 선형 보간
        float _exp = _bas.d_exp;
        float _step = Mathf.FloorToInt(_exp * 0.1f);
        _step = _step > 9.0f ? 9.0f : _step;
        // Continuous across steps, with a slope of (100 - 10 × step)/100 per point. Exp 0 gives 0,
        // exp 10 gives 10, exp 20 gives 19, and exp 25 gives 19 + 5 × 0.8 = 23. From exp 90 upward
        // it keeps rising by 0.1 per point.
        float _eta = ((_exp - 10.0f * _step) * (100.0f - 10.0f * _step) + (21.0f * _step - Mathf.Pow(_step, 2.0f) - 20.0f) * 50.0f) * 0.01f + 10.0f;

        // The cleanliness factor runs from 0.6 at 0 cleanliness to 1.0 at 100 or more, so
        // cleanliness above 100 adds nothing.
        _bas.s_cha = Mathf.RoundToInt((_bas.d_int * 0.4f + _eta) * (0.6f + Mathf.Min(_bas.d_cln, 100) * 0.004f)) + _plus_status[3];

        // The price cap grows in steps of 10 with s_cha rounded down to tens. For example, s_cha
        // 22 gives 120 + 20 = 140.
        int _pri_max = 120 + Mathf.FloorToInt(Mathf.Floor(_bas.s_cha * 0.1f) * 10.0f);
        // d_pri is clamped to 10..max before it is used for d_per.
        _bas.d_pri = _bas.d_pri < 10 ? 10 : _bas.d_pri > _pri_max ? _pri_max : _bas.d_pri;

        _bas.d_per = Mathf.Clamp(90 + _bas.s_cha - _bas.d_pri * 0.8f, 1.0f, 90.0f) * (Item_Check(6) ? 1.1f : 1.0f);

        if (o_stt != null)
        {
            o_stt.Percent_On();
        }
        // The day count is turned into the display month and day last, after the status percent
        // refresh.
        Int_to_Date(ref _bas.d_mon, ref _bas.d_day, _bas.s_day);
    }

    // Xml을 직접 불러오기
    public void Load_Language()
    {
        XmlDocument _xml = new XmlDocument();
        string _path = "Data/Language.Xml";
        if (File.Exists(_path))
        {
            _xml.Load(_path);
            if (_xml != null)
            {
                int _num = 0;
                int _num_;
                if (_xml.SelectSingleNode("List/Length") != null &&
                    int.TryParse(_xml.SelectSingleNode("List/Length").InnerText, out _num_))
                {
                    _num = _num_;
                }
                _lng = new string[_num];
                for (int _i = 0; _i < _num; _i++)
                {
                    if (_xml.SelectSingleNode("List/Language_" + _i.ToString()) != null)
                    {
                        _lng[_i] = _xml.SelectSingleNode("List/Language_" + _i.ToString()).InnerText;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sizes the array to the number of child nodes. Entry n is read from child n's attribute named
    /// _st + n, for example Basic_0 on the first child. A missing attribute yields an empty string.
    /// </summary>
    internal static void Xml_Load_String(XmlElement _ele, string _st, ref string[] _str)
    {
        if (_ele == null)
        {
            return;
        }
        int _num = 0;
        foreach (XmlElement _val in _ele.ChildNodes)
        {
            _num++;
        }
        _str = new string[_num];
        _num = 0;
        foreach (XmlElement _val in _ele.ChildNodes)
        {
            if (_val.GetAttribute(_st + _num.ToString()) != null)
            {
                _str[_num] = _val.GetAttribute(_st + _num.ToString());
            }
            _num++;
        }
    }
    /// <summary>
    /// All six categories are rebuilt on every call, so strings from a previous language are
    /// dropped. If the file or its root element, named after the language, is missing, every
    /// category keeps a null array.
    /// </summary>
    public void Load_String()
    {
        _str = new Strings[6];
        for (int _num = 0; _num < _str.Length; _num++)
        {
            _str[_num] = new Strings();
        }
        if (_lng != null && _set != null && _set._lng < _lng.Length)
        {
            string _path = "Data/" + _lng[_set._lng] + ".Xml";
            XmlDocument _xml = new XmlDocument();
            if (File.Exists(_path))
            {
                _xml.Load(_path);
                XmlElement _root = _xml[_lng[_set._lng]];
                if (_root == null)
                {
                    return;
                }
                XmlElement _basic = _root["Basic"];
                XmlElement _data = _root["Data"];
                XmlElement _notice = _root["Notice"];
                XmlElement _dialog = _root["Dialog"];
                XmlElement _detail = _root["Detail"];
                XmlElement _item = _root["Item"];
                Xml_Load_String(_basic, "Basic_", ref _str[0]._str);
                Xml_Load_String(_data, "Data_", ref _str[1]._str);
                Xml_Load_String(_notice, "Notice_", ref _str[2]._str);
                Xml_Load_String(_dialog, "Dialog_", ref _str[3]._str);
                Xml_Load_String(_detail, "Detail_", ref _str[4]._str);
                Xml_Load_String(_item, "Item_", ref _str[5]._str);
            }
        }
    }
    /// <summary>
    /// A missing category becomes a one-item array holding an empty string rather than null.
    /// </summary>
    private void Strings_Input(out string[] _sts, int _num)
    {
        // 0: Basic, 1: Data, 2: Notice, 3: Dialog, 4: Detail, 5: Item
        if (_str == null || _str.Length <= _num || _str[_num] == null || _str[_num]._str == null)
        {
            _sts = new string[] { "" };
            return;
        }
        _sts = _str[_num]._str;
    }

    // 단일 문자열 변경 출력
    public string Text_Load(int _num, int _type)
    {
        string[] _sts;
        Strings_Input(out _sts, _type);
        if (_sts == null || _sts.Length <= _num)
        {
            return "";
        }
        return _sts[_num];
    }
    // 문자열의 ^ 표시 부분을 치환
    internal static void Text_Replace(ref char[] _ch, int j, char _c, char[] _ins, ref int _out)
    {
        _out = 0;
        if (_ch == null || _ch.Length <= j || _ins == null || _ins.Length == 0)
        {
            return;
        }
        // The marker is the two characters '^' and _c. They are overwritten in place by _ins,
        // which makes the array longer by _ins.Length - 2.
        if (_ch[j] == '^')
        {
            if (_ch[j + 1] == _c)
            {
                _out = _ins.Length - 2;
                char[] _char = new char[_ch.Length + _ins.Length - 2];
                for (int _k = 0; _k < _ch.Length; _k++)
                {
                    if (_k <= j)
                    {
                        _char[_k] = _ch[_k];
                    }
                    else
                    {
                        // Characters after the marker shift right by _ins.Length - 2. The marker
                        // character at j + 1 is shifted and then overwritten by the copy below.
                        _char[_k + _ins.Length - 2] = _ch[_k];
                    }
                }
                _ch = _char;
                for (int _k = 0; _k < _ins.Length; _k++)
                {
                    if (j + _k < _ch.Length)
                        _ch[j + _k] = _ins[_k];
                }
            }
        }
    }
    /// <summary>
    /// Replaces every "^d" in the looked-up text with _st. The loop bound re-reads _ch.Length as
    /// the array grows, and _plus moves i past the inserted text.
    /// </summary>
    public string Text_Load(int _num, int _type, string _st)
    {
        char[] _ch = Text_Load(_num, _type).ToCharArray();
        for (int i = 0; i < _ch.Length - 1; i++)
        {
            if (i == _ch.Length)
            {
                _ch[i] = '\0';
                break;
            }
            int _plus = 0;
            Text_Replace(ref _ch, i, 'd', _st.ToCharArray(), ref _plus);
            i += _plus;
        }
        return new string(_ch);
    }

    // 효과음 재생
    public void Play_Sfx(int _num)
    {
        if (t_sfx > 0 || _set == null || p_sfx == null || 
            c_sfx == null || c_sfx.Length <= _num)
        {
            return;
        }
        t_sfx = 0.02f;
        foreach (AudioSource _audio in p_sfx)
        {
            if (_audio != null && !_audio.isPlaying)
            {
                _audio.volume = _set._sfx;
                _audio.clip = c_sfx[_num];
                _audio.loop = false;
                _audio.Play();
                break;
            }
        }
    }

    // 배경음 재생
    public void Play_Music()
    {
        if(_set == null || p_msc == null || c_msc == null)
        {
            return;
        }
        p_msc.volume = _set._msc;
        p_msc.clip = c_msc;
        p_msc.loop = true;
        p_msc.Play();
    }

    // 마우스 인풋 + 트리거 연결
    public void Event_Input(ref EventTrigger _trigger, GameObject _gameObject,
                                                        EventTriggerType _type, UnityAction<BaseEventData> _call)
    {
        _trigger = _gameObject.GetComponent<EventTrigger>();
        if (_trigger == null)
        {
            _trigger = _gameObject.AddComponent<EventTrigger>();
        }
        EventTrigger.Entry _enter = new EventTrigger.Entry();
        _enter.eventID = _type;
        _enter.callback.AddListener(_call);
        _trigger.triggers.Add(_enter);
    }

    // 정수 배열을 변형 사이즈로 불러오기
    public int[] Ints_Load(Ints[] _arr, int _num, int _len)
    {
        int[] _ints = new int[_len < 0 ? 0 : _len];
        if (_arr == null || _arr.Length <= _num || _num < 0 ||
            _arr[_num] == null || _arr[_num]._ints == null)
        {
            return _ints;
        }
        for (int _k = 0; _k < _ints.Length && _k < _arr[_num]._ints.Length; _k++)
        {
            _ints[_k] = _arr[_num]._ints[_k];
        }
        return _ints;
    }

    // 전달된 1차원 배열과 순번에 따라서 스프라이드를 출력
    public Sprite Sprite_Input(Sprites[] _s, Vector2Int _v)
    {
        if (_s == null || _v.x < 0 || _v.y < 0 || _s.Length <= _v.x || _s[_v.x] == null)
        {
            return null;
        }
        if (_s[_v.x]._spr == null || _s[_v.x]._spr.Length <= _v.y)
        {
            return null;
        }
        return _s[_v.x]._spr[_v.y];
    }

    // 전달된 값에 따라 보유량 체크
    public bool Item_Check(int i)
    {
        if (_bas == null || 
            _bas.h_itm == null || _bas.h_itm.Length <= i)
        {
            return false;
        }
        if (_bas.h_itm[i] < 2)
        {
            return false;
        }
        return true;
    }

    // 정수 형태의 날짜로 월 일 구분
    public void Int_to_Date(ref int d_mon, ref int d_day, int _date)
    {
        int Day_Out(int _m)
        {
            int _d;
            switch (_m)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    _d = 31;
                    break;
                default:
                    _d = _m == 2 ? 28 : 30;
                    break;
            }
            return _d;
        }
        _date = _date < 1 ? 1 : _date;
        int _mon = 1;
        int _day = 1;
        for (int _num = 1; _num < 10; _num++)
        {
            if (_date <= 365)
            {
                break;
            }
            _date -= 365;
        }
        for (int m = 1; m <= 12; m++)
        {
            int _dayCount = Day_Out(m);
            int _dayCheck = _date - _dayCount;
            if (_dayCheck < 1)
            {
                _mon = m;
                _day = _date;
                break;
            }
            _date = _dayCheck;
        }
        d_mon = _mon;
        d_day = _day;
    }

    // 정수 형태의 월로 시각 문자열 출력
    public string Month_Out(int i)
    {
        switch (i)
        {
            case 1:
                return "JAN";
            case 2:
                return "FEB";
            case 3:
                return "MAR";
            case 4:
                return "APR";
            case 5:
                return "MAY";
            case 6:
                return "JUN";
            case 7:
                return "JUL";
            case 8:
                return "AUG";
            case 9:
                return "SEP";
            case 10:
                return "OCT";
            case 11:
                return "NOV";
            case 12:
                return "DEC";
            default:
                return "JAN";
        }
    }

    // 정수 형태로 안내 연출
    // 정수 이후로 안내문의 추가사항
    public void Notice_On(int _num, string _st = "")
    {
        if (o_ntc == null)
        {
            return;
        }
        o_ntc.Notice_On(_num, _st);
    }


    // 단색 화면 전환 연출
    public void Fade_On(float _speed, UnityAction _action)
    {
        if (o_fad == null)
        {
            return;
        }
        o_fad.Fade_On(_speed, _action);
    }

    // 매장 창 제공
    public void Store_On(bool _item, bool _box = false)
    {
        if (o_str?.gameObject.activeSelf == true)
        {
            return;
        }
        o_str.Store_On(true, _item, _box);
    }
    // 살롱 창 제공
    public void Salon_On()
    {
        if (o_sln?.gameObject.activeSelf == true)
        {
            return;
        }
        o_sln.Salon_On(true);
    }
    // 저장 창 제공
    public void Save_On(bool _l)
    {
        if(o_sav == null)
        {
            return;
        }
        o_sav.Save_On(_l);
    }
    // 타이틀 창 제공
    public void Title_On(bool _on)
    {
        Fade_On(0.0f, () =>
        {
            if (o_ttl != null)
            {
                o_ttl.Title_On(_on);
            }
            if(o_obj != null)
            {
                o_obj.SetActive(!_on);
            }
            if(o_tot != null)
            {
                o_tot.Tout_Box_On(!_on);
            }
            if (o_stt != null)
            {
                o_stt.gameObject.SetActive(!_on);
            }
        });
    }
    /// <summary>
    /// Passes the message and the callback straight to the caution window.
    /// </summary>
    public void Caution_On(string _string, UnityAction tempAction)
    {
        if(o_ctn == null)
        {
            return;
        }
        o_ctn.Caution_On(_string, tempAction);
    }
    /// <summary>
    /// Opens the settings window with true when it is present.
    /// </summary>
    public void Setting_On()
    {
        if(o_set == null)
        {
            return;
        }
        o_set.Setting_On(true);
    }
}
