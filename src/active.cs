/*
 * A walker on the street that either wanders across it or follows the player. Each frame it picks
 * and positions body and hair sprites from shared database tables. Update first runs Active_Check,
 * which tells database.o_tot when the player comes within reach or the walker has ended. It then
 * runs Move_Act, which moves the transform and picks walk or pose frames. New walkers are clones
 * of this object made under _parents by Active_Create or Active_Reset, and each clone gets a speed
 * before Body_Load fills its sprites, walk offsets and tints.
 */
using UnityEngine;

public class active : body_parents {
    public Transform    _parents;
    public body_parents _partner;

    public GameObject  o_chk, o_end;
    public SpriteRenderer _body, _hair;

    public Vector2[] v_walk, v_pose;
    public float     _speed;
    public bool      _npc,  _follow, _end;

    public Sprite[] _spr, _hir, _spr_p;

    [HideInInspector] public int  _pos, _seq;
    [HideInInspector] public bool _sec, _flp, _stop;

    bool _dis;
    int  _typ;

    int[] _order;

    void Start () {
        if (database == null) { database = GameObject.FindWithTag("database").GetComponent<database>(); }
    }

    void Body_Load () {
        if (database == null) { return; }

        Sprite_Load(ref _spr, database.s_man, 0);
        // The hair set comes from a random row 10 to 17, because the int overload of Random.Range
        // excludes its upper bound.
        Sprite_Load(ref _hir, database.s_man, Random.Range(10, 18));
        Vector_Load(ref v_walk, database.v_man, 0);
        
        // Each clone gets a random grey body between 0.25 and 0.5 at alpha 0.75, so walkers differ
        // slightly.
        float _v = Random.Range(0.25f, 0.5f);

        if (_body != null) { _body.color = new Color(_v, _v, _v, 0.75f); }

        Color_Load(ref _hair, database.s_clrs, new Vector2Int(1, Random.Range(0, 4)));
        
        // This must come after Color_Load. It darkens whatever colour the hair now has by 0.25 per
        // channel and sets alpha to 0.5.
        if (_hair != null) { _hair.color = new Color(_hair.color.r - 0.25f, _hair.color.g - 0.25f, _hair.color.b - 0.25f, 0.5f); }
    }

    void Update () {
        Active_Check();
        Move_Act();
    }

    void Move_Act () {
        if (database._pause) { return; }

        Vector3 _position = transform.localPosition;

        bool _m = false;
        float _d = 0;

        if (_follow) {
            _d = _position.x - database.o_ply.transform.position.x;
            // Beyond 8 units from the player it moves at 7.5, otherwise at 4, and it stands still
            // within 3 units either side; e.g. _d = -5 moves right at 4 units per second.
            float _s = Mathf.Abs(_d) > 8 ? 7.5f : 4;
            transform.localPosition = new Vector3(_position.x + Time.deltaTime * _s * (_d < -3 ? 1 : (_d > 3 ? -1 : 0)), _position.y, _position.z);
            _m = _d < 0;
        } else {
            // Setting _d to 10 makes the idle test below fail, so a free walker always uses the
            // walking animation.
            _d = 10;
            transform.localPosition = new Vector3(_position.x + Time.deltaTime * _speed * 5, _position.y, _position.z);
            _m = _speed > 0;

            if (!_npc) {
                // Walkers that are not NPCs are destroyed once they pass x 103 or -83 while above
                // y -8. The spawn points -82 and 102 lie just inside these bounds.
                if (_position.x > 103 || _position.x < -83) {
                    if (_position.y > -8) { Destroy(gameObject); }
                }
            }
        }

        Body_Flip(_body, _pos < 2 ? _m : _flp);

        // _typ is 0 for idle (within 3 units of the player), 1 for walking, or otherwise the pose
        // number itself.
        _typ = _pos < 2 ? (_d > -3 && _d < 3 ? 0 : 1) : _pos;

        Sprite_Act();

        void Sprite_Act () {
            if (_body == null) { return; }

            if (_typ >= 2) {
                // Pose sprites and hair offsets load once from row _pos - 1, and the counters
                // restart; Order_Reset clears them so the next pose reloads.
                if (_spr_p == null || _spr_p.Length == 0) {
                    _seq = 0;
                    _ord = 0;
                    Sprite_Load(ref _spr_p, database.s_man, _pos - 1);
                    Vector_Load(ref v_pose, database.v_man, _pos - 1);
                }
            }

            if (_typ < 2) {
                Order_Out(out int _min, out int _max, ref _ord, ref _seq, 6, _typ, database.Item_Check(5), _stop);
            } else if (_partner != null) {
                // With a partner, the pose frame copies the partner's _ord so both stay in step.
                _ord = _partner._ord;
            }
            
            if (_order == null || _order.Length == 0)
                _order = new int[]{6,7,8,   0,1,2,3,4,5,   0,2,3,5,   0,0,1,1,2,2,2,2,2,3,2,3,2,    2,4,5,8,7,6,6,6};

            // The second sprite set, offset by 9, is kept only in poses 4 and 5.
            if (_pos != 4 && _pos != 5) { _sec = false; }

            // For example, _ord 10.4 in a pose gives _order[10] = 2, and _sec raises it to 11.
            int n = _typ < 2 ? Mathf.FloorToInt(_ord) : _order[Mathf.FloorToInt(_ord)] + (_sec ? 9 : 0);
            
            Sprite_On(ref _body, _typ < 2 ? _spr : _spr_p, n);
            // The hair frame is 2 for pose 9, 1 for other poses, and otherwise _typ.
            Sprite_On(ref _hair, _hir, _pos == 9 ? 2 : (_pos >= 2 ? 1 : _typ));
            
            Position_Change(ref _hair, _typ >= 2 ? v_pose : v_walk, n, 1);
        }
    }

    void Active_Check () {
        if (database.o_tot == null || _npc) { return; }
        
        // An ended walker shows o_end, hides its marker and reports itself out of range on every
        // unpaused frame.
        if (_end && !database._pause) {
            Check_On(false, true);
            database.o_tot.Tout_On(this, false); return;
        }
        
        if (database.o_ply == null) { return; }

        Vector2 _p = database.o_ply.transform.position;
        Vector2 _t = transform.position;

        // The player is in reach within 1 unit horizontally and 2 vertically.
        bool _b = Mathf.Abs(_p.x - _t.x) < 1 && Mathf.Abs(_p.y - _t.y) < 2;

        // Only changes are reported, so o_tot gets one call on entering and one on leaving.
        if (_dis == _b) { return; }

        _dis = _b;
        
        database.o_tot.Tout_On(this, _dis);
        Check_On(false);
    }

    public void Check_On (bool _b, bool _e = false) {
        if (_e && o_end != null) { o_end.SetActive(true); }

        if (o_chk == null) { return; }
        
        // The marker can appear only outside poses.
        o_chk.SetActive(_pos < 2 ? _b : false);
    }

    public void Order_Reset () {
        _seq = 0;
        _ord = 0;

        _spr_p = null;

        v_pose = null;
    }

    public void Active_Create () {
        float _speed = Random.Range(0.5f, 0.7f);
        bool  _x     = Random.value > 0.5f;

        _speed *= _x ? 1 : -1;

        // A positive speed moves right, so that walker starts at the left edge -82; otherwise it
        // starts at 102.
        Active_Create_(_x ? -82 : 102, _speed);
    }

    void Active_Create_ (float positionX, float speed) {
        if (_parents == null) { return; }
        
        GameObject _o = Instantiate(gameObject, _parents);
                    _o.name = "Active";

        float _x = Random.Range(0, 6);

        // _x picks one of six rows. Each row sits 1/16 unit lower and 0.02 further toward negative
        // z, with up to 0.01 jitter; e.g. _x = 2 gives y = -29 × 0.0625 = -1.8125.
        _o.transform.localPosition = new Vector3(positionX, (-27 - _x) * 0.0625f, -1 - (_x * 0.02f) - Random.Range(0, 0.01f));
        
        active _active = _o.GetComponent<active>();

        if (_active != null) { _active._speed = speed; _active.Body_Load(); }

        _o.SetActive(true);
    }

    public void Active_Reset () {
        if (_parents == null) { return; }
        
        // All current walkers are removed before ten new ones spawn anywhere from -82 to 73.
        foreach (Transform _t in _parents) { Destroy(_t.gameObject); }

        for (int i = 0; i < 10; i++) {
            float _speed = Random.Range(0.5f, 0.7f);
            bool  _x     = Random.value > 0.5f;

            _speed *= _x ? 1 : -1;

            Active_Create_(Random.Range(-82f, 73f), _speed);
        }
    }
}
