/*
 * The player character. It builds layered renderers, loads sprites and colours from the database,
 * moves with the arrow keys and animates walking or a numbered pose. Start creates the parts and
 * delays Body_Load by 0.04 seconds. Each Update first places the camera at one of three fixed
 * heights. Move_Act then walks or sets up the pose, and Move_ advances _ord through Order_Out and
 * turns it into per-part sprite indices. Order_Reset returns to walking and clears pose data so
 * the next pose reloads.
 */
using UnityEngine;

public class player : body_parents {
    public Transform[] _blocks;

    public float _speed = 2;

    Vector3 _reset = new Vector3(29, -13.625f, 0);

    /// <summary>
    /// Eye offset while walking: 4 pixels, so 0.25 units up.
    /// </summary>
    Vector2[] v_base = new Vector2[]{
        new Vector2(0, 4)
    };

    Vector2[] v_zero = new Vector2[]{
        new Vector2(0, 0)
    };

    [HideInInspector] public Parts _prt;

    [HideInInspector] public int _pos, _seq, _spe;
    [HideInInspector] public bool _flp, _stop;

    int _typ;

    int[] _order;

    bool _sound;

    struct move_state {
        public player _player;
        public float _s;
    }

    void Start () {
        if (database == null) { database = GameObject.FindWithTag("database").GetComponent<database>(); }

        Body_Create();
        Invoke("Body_Load", 0.04f);
    }

    public void Body_Create () {
        void Destroy_Part (SpriteRenderer _object) {
            if (_object != null) { Destroy(_object.gameObject); }
        }

        SpriteRenderer Part_Create (string _name, Transform _par, int _material, float _z) {
            GameObject _g = new GameObject(_name);
            if (_par != null) { _g.transform.SetParent(_par); }
            _g.transform.localScale    = Vector3.one;
            _g.transform.localPosition = new Vector3(0, 0, _z * -0.001f);

            SpriteRenderer _r = _g.AddComponent<SpriteRenderer>();
                    Material_(ref _r, database.s_mtrl, _material);

            return _r;
        }

        // Calling this again destroys the old renderers first, so the parts are not duplicated.
        if (_prt == null) {
            _prt = new Parts();
        } else {
            Destroy_Part(_prt.body); Destroy_Part(_prt.eyes); Destroy_Part(_prt.hair);
            Destroy_Part(_prt.clth); Destroy_Part(_prt.band);
        }

        // Body sits under the player, eyes and clothes under the body, and hair and band under the
        // eyes. Flipping the body therefore mirrors every part, and flipping the eyes mirrors hair
        // and band too.
        _prt.body = Part_Create("body", transform      , 2, 0);
        
        Transform _v = _prt.body != null ? _prt.body.transform : transform;

        _prt.eyes = Part_Create("eyes", _v, 1, 1);
        _prt.clth = Part_Create("clth", _v, 1, 1);
        
        _v = _prt.eyes != null ? _prt.eyes.transform : transform;

        _prt.hair = Part_Create("hair", _prt.eyes.transform, 1, 1);
        _prt.band = Part_Create("band", _prt.eyes.transform, 1, 2);
    }

    public void Body_Load () {
        void Normal_Load () {
            Sprite_Load(ref _prt.s_body, database.s_base, 0);
            Sprite_Load(ref _prt.s_eyes, database.s_face, 10);
            // A special appearance (_spe > 0) takes hair from row _spe + 10 instead of the saved
            // choice.
            Sprite_Load(ref _prt.s_hair, database.s_face,  _spe > 0 ? _spe + 10 : database._bas.i_har);
            Sprite_Load(ref _prt.s_clth, database.s_clth,  database._bas.i_clt, 0);

            if (_spe > 0) { Sprite_Load(ref _prt.p_clth, database.s_clth, 16, 0); }
        }

        void Body_Color () {
            if (_prt == null || database._bas == null) { return; }

            int _b = database._bas.c_skn;
            // A special appearance overrides the saved skin colour; e.g. _spe 2 uses colour 3.
            switch (_spe) { case 1: _b = 1; break; case 2: _b = 3; break; case 3: _b = 2; break;
                            case 4: _b = 4; break; case 5: _b = 6; break; case 6: _b = 0; break;
                            case 7: _b = 2; break; case 8: _b = 2; break;
            }

            Color_Load(ref _prt.body, database.s_clrs, new Vector2Int(0, _b));
            Color_Load(ref _prt.hair, database.s_clrs, new Vector2Int(1, database._bas.c_har));
            Color_Load(ref _prt.eyes, database.s_clrs, new Vector2Int(2, database._bas.c_ppl));
            // Clothes and band share the colour at row i_clt, column c_clt.
            Color_Load(ref _prt.clth, database.s_clrc, new Vector2Int(database._bas.i_clt, database._bas.c_clt));
            Color_Load(ref _prt.band, database.s_clrc, new Vector2Int(database._bas.i_clt, database._bas.c_clt));
        }

        if (database == null || _prt == null || database._bas == null) { return; }

        Normal_Load();
        Body_Color();
    }

    public void Player_Reset () {
        transform.localPosition = _reset;
        Order_Reset();
        Body_Flip(_prt != null ? _prt.body : null, false);
    }

    void Update () {
        Camera_Move();
        Move_Act  ();
    }

    void Move_Act () {
        move_state _state;
        // Speed is at least 1 and is multiplied by 1.5 while either Shift is held, so the default
        // 2 becomes 3.
        _state._player = this; _state._s = _speed < 1 ? 1 : _speed; _state._s *= Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? 1.5f : 1;

        // The player counts as idle unless Move sees a held key and sets 1.
        _typ = 0;

        if (_pos >= 2) {
            _typ = _pos; Body_Flip(_prt != null ? _prt.body : null, _flp);
            // On a pose's first frame this loads body, clothes and eye offsets from row _pos - 1
            // and restarts the counters. It also mirrors the eyes except in poses 3 and 4.
            if (_prt.p_body == null || _prt.p_body.Length == 0) {
                _seq = 0; _ord = 0;
                Sprite_Load(ref _prt.p_body, database.s_base, _pos - 1);
                if (database._bas != null) { Sprite_Load(ref _prt.p_clth, database.s_clth, database._bas.i_clt, _pos - 1); }

                Vector_Load(ref _prt.v_pose, database.v_pose, _pos - 1);

                Body_Flip(_prt != null ? _prt.eyes : null, !(_pos == 3 || _pos == 4));
            }
        } else {
            Body_Flip(_prt != null ? _prt.eyes : null, false);
            // If both keys are held, both steps run and cancel out, and the later one sets the
            // facing.
            Move(true , ref _state);
            Move(false, ref _state);
        }
        Move_(ref _state);
    }

    public void Order_Reset () {
        _seq = 0; _pos = 0;

        if (_prt == null) { return; }

        _prt.p_body = null; _prt.p_clth = null; _prt.v_pose = null;
        if (_spe > 0) { Sprite_Load(ref _prt.p_clth, database.s_clth, 16, 0); }
    }

    public void Order_Reset_ () { _seq = 0; _ord = 0; }

    void Move_ (ref move_state b) {
        if (_prt == null) { return; }
        // While paused, walking shows frame 0 and poses freeze completely.
        if (database._pause) { if (_pos < 2) { _ord = 0; } else { return; } }
        
        // Walking frames advance at _speed, not at the Shift-boosted rate.
        Order_Out(out int _min, out int _max, ref _ord, ref _seq, _speed, _typ, database.Item_Check(5), _stop);
        
        if (_order == null || _order.Length == 0)
                _order = new int[]{0,   0,   0,   0, 1,2,3,4,5,   0,2,3,5,   0,0,1,1,2,
                                            6,7,8,9,10,9,10,9,9,    11,12, 0, 0, 0, 0, 0};

        int[] _value;
        int n = Mathf.FloorToInt(_ord);

        if (_typ < 2) {
            // The array holds indices for body, eyes, hair, clothes and band, then a flag that
            // picks the pose sets (1) or the base sets (0). While walking, n = 3 gives body 3,
            // eyes and hair 5, and band 12.
            _value = new int[]{n, n+(n > 0 ? 2 : 0), n+(n > 0 ? 2 : 0), n, n+9, 0};
                // The footstep plays once on entering frame 4 or 8, and _sound blocks repeats
                // while that frame lasts.
                if (n == 4 || n == 8) { if (!_sound) { database.Play_Sfx(6); } _sound = true;
                } else                                                        { _sound = false; }
        } else {
            int  _ext = _order == null || n < 0 || _order.Length <= n ? 0 : _order[n];
            // Eyes and hair use frame 1 in poses 2, 5 and 8, and frame 2 otherwise.
            int  _hai = _typ == 2 || _typ == 5 || _typ == 8 ? 1 : 2;
            _value = new int[]{_ext, _hai, _hai, _ext, 13, 1};
                             // Reaching table value 3 plays effect 7 or 8, and value 6 plays
                             // effect 9, since the int Range excludes its upper bound.
                             if (_order[n] == 3) { if (!_sound) { database.Play_Sfx(Random.Range(7,  9)); } _sound = true;
                } else if (_order[n] == 6)       { if (!_sound) { database.Play_Sfx(Random.Range(9, 10)); } _sound = true;
                } else                        { _sound = false; }
        }

        Sprite_On(ref _prt.body, _value[5] == 0 ? _prt.s_body : _prt.p_body, _value[0]);
        Sprite_On(ref _prt.eyes, _prt.s_eyes, _value[1]);
        Sprite_On(ref _prt.hair, _prt.s_hair, _value[2]);

        // With a special appearance and clothing 0, walking shows the single outfit sprite _spe -
        // 1.
        if (_pos < 2 && _spe > 0 && database._bas.i_clt == 0) {
            Sprite_On(ref _prt.clth, _prt.p_clth, _spe - 1);
        } else {
            Sprite_On(ref _prt.clth, _value[5] == 0 ? _prt.s_clth : _prt.p_clth, _value[3]);
        }

        Sprite_On(ref _prt.band, _value[5] == 0 ? _prt.s_clth : _prt.p_clth, _value[4]);

        // Poses 6, 7 and 9 move hair and band 1.2 units toward negative z instead of the usual
        // small step.
        bool _3d = _typ == 6 || _typ == 7 || _typ == 9;

        // In poses the eye offset follows the body frame; otherwise it uses the fixed base offset.
        Position_Change(ref _prt.eyes, _typ >= 2 ? _prt.v_pose : v_base, _typ >= 2 ? _value[0] : 0, 1);
        Position_Change(ref _prt.hair, v_zero, 0, _3d ? 1200 : 1);
        Position_Change(ref _prt.band, v_zero, 0, _3d ? 1201 : 2);
    }

    void Move (bool _left, ref move_state b) {
        if (database._pause) { return; }
        // This relies on LeftArrow directly following RightArrow in KeyCode.
        if (!Input.GetKey(KeyCode.RightArrow + (_left ? 1 : 0))) { return; }

        _typ = 1; Body_Flip(_prt != null ? _prt.body : null, !_left);
        Vector3 _p = transform.localPosition;

        // A blocked step does not move, but it keeps the walking animation and facing.
        if (Check(_p, _left ? 1 : 0, ref b)) { return; }

        transform.localPosition = new Vector3(_p.x + (_left ? -1 : 1) * (Time.deltaTime * b._s), _p.y, _p.z);
    }

    bool Check (Vector2 _v, int _dir, ref move_state b) {
        if (_blocks == null) { return false; }

        foreach (Transform _b in _blocks) {
            
            if (_b == null || !_b.gameObject.activeSelf) { continue; }

            Vector2 _s = _b.localPosition;

            // A step is blocked by any active block less than 1 unit ahead in the direction of
            // travel and within 2 units vertically, comparing local positions.
            bool _iF = (_dir == 0 && _v.x <  _s.x && _v.x + 1 > _s.x ||
                        _dir == 1 && _v.x >  _s.x && _v.x - 1 < _s.x) &&
                        Mathf.Abs(_v.y - _s.y) < 2;

            if (_iF) { return true; }
        }

        return false;
    }

    internal static void Material_ (ref SpriteRenderer _r, Material[] _m, int _o) {
        if (_r == null || _m == null) { return; }

        _r.material = _m[_o];
    }

    void Camera_Move () {
        if (database._camera == null) { return; }

        float _v = 1;

        // Camera y snaps to -11 for player y in (-18, -8], to -21 for (-28, -18], and to 1
        // otherwise. Its x follows the player.
        if (transform.position.y <= -8 && transform.position.y > -18) {
            _v = -11;
        } else if (transform.position.y <= -18 && transform.position.y > -28) {
            _v = -21;
        }

        database._camera.transform.position = new Vector3(transform.position.x, _v, -10);
    }
}
