/*
 * Drives a panel of boxes, indexed by the _box enum, that turns key presses into handlers which
 * change shared state: the stats in database._bas, the database._pause flag, and the player and
 * active objects. Each frame Update reads input, targets the registered active nearest the player
 * on x, ends a job once the player's pose reaches its last step, and spawns actives on a random
 * timer. A tout runs in order: Button_Tout pauses and waits, Button_Tout_ rolls success and sets
 * the offer, Button_Confirm makes the target follow, Button_Start places player and customer, and
 * Button_Start_ pays out and resets. Event_On, Place_On and Tout_On are called from outside to
 * show boxes and to register nearby actives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class tout : MonoBehaviour {
    public database database;
    /// <summary>
    /// o_box is indexed by the _box enum values; o_chk holds one check mark per option entry, 0 to
    /// 2.
    /// </summary>
    public GameObject[] o_box, o_plc, o_chk;
    public GameObject o_opt, o_hol;
    public player o_ply;
    public active o_act;
    public Text[] t_var;
    public Text t_pri, t_sub, t_wai, t_not;
    [HideInInspector]
    public active _customer;
    [HideInInspector]
    public Vector3Ints[] _info;
    /// <summary>
    /// Up to five registered actives, filled by Tout_On; it is allocated on first use by several
    /// methods.
    /// </summary>
    active[] o_atv;
    /// <summary>
    /// _ord indexes o_atv and is -1 when no candidate exists; Type_Set sets _typ, _gld, _cln and
    /// _eng, and Button_Start_ applies them; _opt is the selected option (0 to 2); sub_typ is the
    /// sub action set by Event_Switcher.
    /// </summary>
    int _ord, _typ, _gld, _cln, _eng, _not, _opt, sub_typ;
    /// <summary>
    /// pri_tim counts down between price steps; pri_spd speeds up that countdown while a key is
    /// held.
    /// </summary>
    float pri_tim, pri_spd;
    /// <summary>
    /// Set by Event_Enter: 0 ignores the mouse, 1 raises the price and 2 lowers it.
    /// </summary>
    int pri_ent;
    /// <summary>
    /// _vec is the entrance position stored by Event_On; _sav is the player's local position saved
    /// by Button_Start and restored by Button_Start_.
    /// </summary>
    Vector3 _vec, _sav;
    [HideInInspector]
    public bool _keyCheck { get; set; }
    /// <summary>
    /// createRange starts at 0, so the first Object_Create call passes its timer check at once.
    /// </summary>
    float createRange, createTiming, _timing;
    void Start () {
        if(database == null) {
            // Fallback lookup by tag when the field is not set.
            database = GameObject.FindWithTag("database").GetComponent<database>();
        }
        // Button_Off runs first so boxes close, the pause clears and any customer is released
        // before the object hides.
        Button_Off();
        gameObject.SetActive(false);
    }
    void Update () {
        Input_Key();
        Tout_Check();
        Pose_Check();
        Object_Create();
    }
    /// <summary>
    /// Order matches o_box indices.
    /// </summary>
    enum _box { succ, fail, tout, wait, rtrn, strt, pric, entr, sub, note, get, off }
    /// <summary>
    /// The Z checks run one after another, so a handler that hides boxes stops later checks in the
    /// same press. For example, Button_Confirm calls Box_On, which leaves only the rtrn box
    /// showing.
    /// </summary>
    void Input_Key() {
        if(Input.GetKeyUp(KeyCode.Z)) {
            if(o_opt?.activeSelf == true) {
                // With o_ctn missing, the comparison gives null rather than false, so the action
                // does not run; the other panel checks below act the same way.
                if(database.o_ctn?.gameObject.activeSelf == false) {
                    Button_Option_Act();
                }
            }
            else if(o_opt?.activeSelf == false) {
                if(Box_Active(_box.succ) == true) { Button_Confirm(); }
                if(Box_Active(_box.tout) == true) { Button_Tout(); }
                if(Box_Active(_box.strt) == true) { Button_Start(); }
                if(Box_Active(_box.sub) == true) { Button_Sub(); }
            }
        }
        if(Input.GetKeyUp(KeyCode.UpArrow)) {
            if(o_opt?.activeSelf != true) {
                if(Box_Active(_box.entr) == true) { Button_Enter(); }
            }
        }
        // Arrows move the selection on key down, but only while no settings, save or caution panel
        // is open.
        if(o_opt?.activeSelf == true) {
            if(database.o_set?.gameObject.activeSelf == false) {
                if(database.o_sav?.gameObject.activeSelf == false) {
                    if(database.o_ctn?.gameObject.activeSelf == false) {
                        if(Input.GetKeyDown(KeyCode.UpArrow)) { Option_Next(true); }
                        if(Input.GetKeyDown(KeyCode.DownArrow)) { Option_Next(false); }
                    }
                }
            }
        }
        // With no result box showing and every database panel closed, the option panel toggles;
        // otherwise the next block closes the result box.
        if(Input.GetKeyUp(KeyCode.X) || Input.GetMouseButtonUp(1)) {
            if(!Box_Active(_box.succ) && !Box_Active(_box.fail) && !Box_Active(_box.rtrn) && !Box_Active(_box.wait) && !Box_Active(_box.note)) {
                if(database.o_str?.gameObject.activeSelf == false) {
                    if(database.o_sln?.gameObject.activeSelf == false) {
                        if(database.o_sav?.gameObject.activeSelf == false) {
                            if(database.o_ctn?.gameObject.activeSelf == false) {
                                if(database.o_set?.gameObject.activeSelf == false) {
                                    database.Play_Sfx(1);
                                    Button_Option();
                                }
                            }
                        }
                    }
                }
            }
            // Button_Option does not touch o_box, so this block and the one above never both run
            // on one press.
            if(Box_Active(_box.succ) || Box_Active(_box.fail) || Box_Active(_box.rtrn) || Box_Active(_box.wait) || Box_Active(_box.note)) {
                database.Play_Sfx(1);
                Button_Off();
            }
            // The short lock is set on every X or right-click, whichever branch ran.
            _keyCheck = true;
            _timing = 0.03f;
        }
        if(_keyCheck) {
            _timing -= Time.deltaTime;
            if(_timing <= 0) { _keyCheck = false; }
        }
        // Holding a key or the mouse calls Button_Price every frame. Releasing all of them resets
        // the timer to 0 and the speed to 1, so the next press steps at once.
        if(Box_Active(_box.pric)) {
            if(Input.GetKey(KeyCode.UpArrow)) { Button_Price(false); }
            if(Input.GetKey(KeyCode.DownArrow)) { Button_Price(true); }
            if(pri_ent >= 1) {
                if(Input.GetMouseButton(0)) { Button_Price(pri_ent == 2 ? true : false); }
            }
            if(Input.GetKey(KeyCode.UpArrow) == false && Input.GetKey(KeyCode.DownArrow) == false) {
                if(Input.GetMouseButton(0) == false) {
                    pri_tim = 0;
                    pri_spd = 1;
                }
            }
        }
    }
    /// <summary>
    /// While the sub box is hidden, a held customer stays checked and is dropped once it stops
    /// following. Otherwise every registered active loses _follow, and the one nearest on x is
    /// checked. Because the test is num &gt;= f, a tie goes to the later slot: distances 3, 1, 1
    /// pick slot 2.
    /// </summary>
    void Tout_Check() {
        if(o_atv == null || o_atv.Length < 5) { o_atv = new active[5]; }
        if(database._pause == true) { return; }
        if(Box_Exist(_box.tout) == false) { return; }
        if(Box_Active(_box.sub) == false) {
            // The tout box sits at -128 while the entrance box shows and at -176 otherwise;
            // Event_On places the rtrn box the opposite way.
            o_box[(int)_box.tout].transform.localPosition = new Vector3(0, Box_Active(_box.entr) ? -128 : -176, 0);
            if(_customer != null) {
                _customer.Check_On(true);
                if(_customer._follow == false) { _customer = null; }
                o_box[(int)_box.tout].SetActive(false);
            }
            else {
                int n = -1;
                float num = float.MaxValue;
                for(int j = 0; j < o_atv.Length; j++) {
                    if(o_atv[j] != null) {
                        o_atv[j]._follow = false;
                        float f = Mathf.Abs(o_atv[j].transform.position.x - database.o_ply.transform.position.x);
                        if(num >= f) {
                            num = f;
                            n = j;
                        }
                    }
                }
                o_box[(int)_box.tout].SetActive(n >= 0 ? true : false);
                // _ord is -1 when nothing is registered, and callers test _ord >= 0 before
                // indexing.
                _ord = n;
                if(n >= 0) {
                    for(int j = 0; j < o_atv.Length; j++) {
                        if(o_atv[j] != null) {
                            o_atv[j].Check_On((j == n) ? true : false);
                        }
                    }
                }
            }
        }
        else { o_box[(int)_box.tout].SetActive(false); }
    }
    /// <summary>
    /// Ends the job through Button_Start_ once the player's _pos is at least 2, _seq is at least 13
    /// and _stop is false.
    /// </summary>
    void Pose_Check() {
        if(o_ply == null || o_ply._pos < 2 || o_ply._seq < 13 || o_ply._stop) { return; }
        Button_Start_();
    }
    /// <summary>
    /// The timer runs even while paused or hidden. Each expiry draws a new interval of 2 to 6 s,
    /// and a skipped spawn still restarts the timer.
    /// </summary>
    void Object_Create() {
        createTiming += Time.deltaTime;
        if(createTiming < createRange) { return; }
        createTiming = 0;
        createRange = Random.Range(2f, 6f);
        if(o_act == null || gameObject.activeSelf == false || database._pause) { return; }
        o_act.Active_Create();
    }
    /// <summary>
    /// Wraps within 0 to 2: going back from 0 gives -1, which becomes 2.
    /// </summary>
    void Option_Next(bool _back) {
        int _num = _opt + (_back ? -1 : 1);
        _num = (_num < 0 ? 2 : (_num > 2 ? 0 : _num));
        Event_Option(_num);
    }
    /// <summary>
    /// The sound plays only when the selection changes, and only the matching check mark stays
    /// shown.
    /// </summary>
    public void Event_Option(int j) {
        if(_keyCheck) { return; }
        if(o_chk == null) { return; }
        if(_opt != j) { database.Play_Sfx(2); }
        _opt = j;
        for(int i = 0; i < o_chk.Length; i++) {
            if(o_chk[i] != null) {
                o_chk[i].SetActive(i == _opt ? true : false);
            }
        }
    }
    /// <summary>
    /// The cost is 8, or 5 when Item_Check(4) holds. The game pauses for 1.2 s before Button_Tout_
    /// rolls, and Box_Off cancels that pending call.
    /// </summary>
    public void Button_Tout() {
        if(database._bas == null || database._bas.d_eng < 8 - (database.Item_Check(4) ? 3 : 0)) {
            database.Notice_On(3);
            database.Play_Sfx(4);
            return;
        }
        Invoke("Button_Tout_", 1.2f);
        database.Play_Sfx(1);
        database._pause = true;
        Box_On(_box.wait);
        if(t_wai != null) { t_wai.text = database.Text_Load(7, 2); }
    }
    void Button_Tout_() {
        if(Box_Exist(_box.wait) == true) { o_box[(int)_box.wait].SetActive(false); }
        // Energy is checked again after the wait, and a failure here also lifts the pause.
        if(database._bas == null || database._bas.d_eng < 8 - (database.Item_Check(4) ? 3 : 0)) {
            database._pause = false;
            database.Notice_On(3);
            database.Play_Sfx(4);
            return;
        }
        // Deducts the same cost that was checked above.
        database._bas.d_eng -= 8 - (database.Item_Check(4) ? 3 : 0);
        // _num runs 0..99 and wins when _num < _rate, so a rate of 90 gives a 90% chance.
        int _num = Random.Range(0, 100);
        database.Basic_Create();
        // The base for both the reward and the success rate is the current price d_pri.
        float _gld_bs = database._bas.d_pri;
        // n 0-39 gives type 0 (40%), 40-69 type 1 (30%), 70-99 type 2 (30%). Integer Random.Range
        // excludes its max, so type 0 draws _cln 10-14 and _eng 8-12. Example: d_pri 100, type 1
        // and a multiplier of 1.04 give floor(156) = 156.
        void Type_Set() {
            int n = Random.Range(0, 100);
            if(n < 40) {
                _typ = 0;
                _gld = Mathf.FloorToInt(_gld_bs * Random.Range(1.0f, 1.1f));
                _cln = Random.Range(10, 15);
                _eng = Random.Range(8, 13) - (database.Item_Check(9) ? 3 : 0);
            }
            else if(n < 70) {
                _typ = 1;
                _gld = Mathf.FloorToInt(_gld_bs * 1.5f * Random.Range(1.0f, 1.1f));
                _cln = Random.Range(10, 15);
                _eng = Random.Range(10, 15);
            }
            else {
                _typ = 2;
                _gld = Mathf.FloorToInt(_gld_bs * 2.5f * Random.Range(1.0f, 1.1f));
                _cln = Random.Range(20, 40);
                _eng = Random.Range(20, 25);
            }
            // These item cuts leave values above zero: the lowest _eng is 8-3-2 = 3 and the lowest
            // _cln is 10-5 = 5.
            if(database.Item_Check(8)) { _eng -= 2; }
            if(database.Item_Check(11)) { _cln -= 5; }
            if(t_var?.Length > 2) {
                if(t_var[0] != null) { t_var[0].text = database.Text_Load(2 + _typ, 1); }
                if(t_var[1] != null) { t_var[1].text = _gld.ToString() + "C"; }
                if(t_var[2] != null) { t_var[2].text = _eng.ToString(); }
            }
        }
        // 90 + s_cha - 0.8 × price, clamped to 1-90, then ×1.1 with Item_Check(6). Example: s_cha
        // 20 and price 100 give 30, or 33 with the item; a clamped 90 becomes 99.
        float _rate = Mathf.Clamp(90 + database._bas.s_cha - _gld_bs * 0.8f, 1, 90) * (database.Item_Check(6) ? 1.1f : 1.0f);
        database.Play_Sfx(_num < _rate ? 3 : 4);
        // Success shows the succ box; failure shows the fail box and marks the targeted active
        // _end.
        if(Box_Exist(_box.succ)) { o_box[(int)_box.succ].SetActive(_num < _rate ? true : false); }
        if(Box_Exist(_box.fail)) {
            o_box[(int)_box.fail].SetActive(_num >= _rate ? true : false);
            if(_num >= _rate) {
                if(_ord >= 0 && o_atv.Length > _ord && o_atv[_ord] != null) { o_atv[_ord]._end = true; }
            }
        }
        // Runs on both outcomes, so the offer texts are filled either way.
        Type_Set();
    }
    /// <summary>
    /// Requires d_eng to cover the offer's _eng. It shows the rtrn box, lifts the pause and makes
    /// the active at _ord the following customer, which Tout_Check then keeps.
    /// </summary>
    public void Button_Confirm() {
        if(o_atv == null || o_atv.Length < 5) { o_atv = new active[5]; }
        if(database._bas == null || database._bas.d_eng < _eng) {
            database.Notice_On(3);
            database.Play_Sfx(4);
            return;
        }
        database.Play_Sfx(1);
        Box_On(_box.rtrn);
        database._pause = false;
        _customer = ((_ord >= 0 && o_atv.Length > _ord) ? o_atv[_ord] : null);
        if(_customer != null) { _customer._follow = true; }
    }
    /// <summary>
    /// Schedules Button_Start_ after 20 s as a fallback end. A random entry of _info[_typ]._inf
    /// gives x as the step count, y &gt; 0 as _fli and z &gt; 0 as _dir. A count of 1 or less,
    /// including 0 when no data exists, finishes at once.
    /// </summary>
    public void Button_Start() {
        database.Play_Sfx(1);
        Invoke("Button_Start_", 20);
        Box_Off();
        int _num = 0;
        bool _fli = false, _dir = false;
        Vector3 _pos = Vector3.zero;
        if(_info?.Length > _typ) {
            if(_typ >= 0 && _info[_typ]?._inf != null) {
                int n = Random.Range(0, _info[_typ]._inf.Length);
                _num = _info[_typ]._inf[n].x;
                _fli = _info[_typ]._inf[n].y > 0 ? true : false;
                _dir = _info[_typ]._inf[n].z > 0 ? true : false;
                _pos = (_info[_typ]._pos != null ? _info[_typ]._pos.position : Vector3.zero);
            }
        }
        // Saved before the player moves, so Button_Start_ can return it here.
        if(o_ply != null) { _sav = o_ply.transform.localPosition; }
        if(_num <= 1) {
            Button_Start_();
            return;
        }
        if(o_ply != null) {
            o_ply._ord = 0;
            o_ply._pos = _num;
            o_ply._flp = _dir;
            o_ply.transform.position = _pos;
        }
        if(_customer != null) {
            _customer._ord = 0;
            _customer._partner = o_ply;
            _customer._pos = _num;
            _customer._sec = _fli;
            _customer._flp = _dir;
            // The customer is placed 0.1 lower on z than the player.
            _customer.transform.position = new Vector3(_pos.x, _pos.y, _pos.z - 0.1f);
        }
    }
    /// <summary>
    /// Cancels the 20 s fallback, so whichever path ends the job first pays. It adds _gld,
    /// subtracts _cln and _eng with a floor of 0, and adds one d_exp. The customer is then ended
    /// and moved back to the saved x with a random y scaled by 0.0625.
    /// </summary>
    void Button_Start_() {
        CancelInvoke("Button_Start_");
        Box_Off();
        database._bas.d_gld += _gld;
        // Floored at zero: d_cln 5 minus _cln 12 gives 0.
        database._bas.d_cln = ((database._bas.d_cln - _cln) < 0 ? 0 : database._bas.d_cln - _cln);
        database._bas.d_eng = ((database._bas.d_eng - _eng) < 0 ? 0 : database._bas.d_eng - _eng);
        database._bas.d_exp++;
        database.Basic_Create();
        if(_customer != null) {
            _customer._end = true;
            _customer._follow = false;
            _customer._pos = 0;
            _customer.transform.localPosition = new Vector3(_sav.x, Random.Range(-27, -32) * 0.0625f, -1.0f);
        }
        _customer = null;
        if(o_ply != null) {
            o_ply.Order_Reset();
            o_ply.transform.localPosition = _sav;
        }
        database.Play_Sfx(3);
        database.Notice_On(20, _eng.ToString());
        database.Notice_On(4, _gld.ToString() + "C");
    }
    /// <summary>
    /// Runs the local helper chosen by sub_typ. Values 0 and 11, and 16 (set for the key area),
    /// have no case and do nothing.
    /// </summary>
    public void Button_Sub() {
        // Energy is checked before the fade and again in the fade callback, where the 10 is spent.
        void Button_Wash() {
            if(database._bas == null || database._bas.d_eng < 10) {
                database.Notice_On(3);
                database.Play_Sfx(4);
                return;
            }
            database.Play_Sfx(3);
            database.Fade_On(2, Button_Wash_);
        }
        void Button_Wash_() {
            if(database._bas == null || database._bas.d_eng < 10) {
                database.Notice_On(3);
                return;
            }
            database._bas.d_eng -= 10;
            database.Basic_Create();
            // Cleanliness is restored to its s_cln value.
            database._bas.d_cln = database._bas.s_cln;
            database.Basic_Create();
            database.Notice_On(20, "10");
            database.Notice_On(6);
        }
        // Has no energy check: it advances the day and refills d_eng to s_eng.
        void Button_Sleep() {
            database._bas.s_day++;
            database._bas.d_eng = database._bas.s_eng;
            database.Basic_Create();
            database.Play_Sfx(3);
            database.Notice_On(19);
        }
        void Button_Store(bool _t) {
            // The sound plays only when the store panel is currently closed.
            if(database.o_str?.gameObject.activeSelf == false) { database.Play_Sfx(1); }
            database.Store_On(_t);
        }
        void Button_Inven(bool _t) {
            if(database.o_str?.gameObject.activeSelf == false) { database.Play_Sfx(1); }
            database.Store_On(_t, true);
        }
        void Button_Salon() {
            if(database.o_sln?.gameObject.activeSelf == false) { database.Play_Sfx(1); }
            database.Salon_On();
        }
        // Costs 50 energy and 100 gold. Notice 3 shows when energy is short and 18 when only gold
        // is.
        void Button_Training(int _t) {
            if(database._bas == null || database._bas.d_eng < 50 || database._bas.d_gld < 100) {
                database.Notice_On(database._bas.d_eng < 50 ? 3 : 18);
                database.Play_Sfx(4);
                return;
            }
            switch(_t) {
                case 0:
                    // A stat at 100 is refused; each gain is capped at 100.
                    if(database._bas.s_str >= 100) {
                        database.Notice_On(25, database.Text_Load(12, 0));
                        database.Play_Sfx(4);
                        return;
                    }
                    // Capped: 98 + 5 gives 103, stored as 100.
                    database._bas.s_str += 5;
                    if(database._bas.s_str > 100) { database._bas.s_str = 100; }
                    database.Notice_On(20, "50");
                    database.Notice_On(26, database.Text_Load(12, 0));
                    break;
                case 1:
                    if(database._bas.s_int >= 100) {
                        database.Notice_On(25, database.Text_Load(13, 0));
                        database.Play_Sfx(4);
                        return;
                    }
                    database._bas.s_int += 5;
                    if(database._bas.s_int > 100) { database._bas.s_int = 100; }
                    database.Notice_On(20, "50");
                    database.Notice_On(26, database.Text_Load(13, 0));
                    break;
                case 2:
                    if(database._bas.s_reg >= 100) {
                        database.Notice_On(25, database.Text_Load(14, 0));
                        database.Play_Sfx(4);
                        return;
                    }
                    database._bas.s_reg += 5;
                    if(database._bas.s_reg > 100) { database._bas.s_reg = 100; }
                    database.Notice_On(20, "50");
                    database.Notice_On(26, database.Text_Load(14, 0));
                    break;
            }
            // The cost is charged only after a stat rose; refusals return earlier.
            database.Play_Sfx(3);
            database._bas.d_eng -= 50;
            database._bas.d_gld -= 100;
            database.Basic_Create();
        }
        // Shows note text _not and pauses; X closes it through Button_Off, which lifts the pause.
        void Button_Note() {
            if(Box_Active(_box.note) == false) { database.Play_Sfx(1); }
            if((int)_box.note < o_box?.Length) { o_box[(int)_box.note].SetActive(true); }
            if(t_not != null) { t_not.text = database.Text_Load(_not, 3); }
            database._pause = true;
        }
        switch(sub_typ) {
            default:
                break;
            case 1:
                Button_Sleep();
                break;
            case 2:
                Button_Wash();
                break;
            case 3:
                Button_Store(true);
                break;
            case 4:
                Button_Store(false);
                break;
            case 5:
                Button_Inven(true);
                break;
            case 6:
                Button_Inven(false);
                break;
            case 7:
                Button_Salon();
                break;
            case 8:
                Button_Training(0);
                break;
            case 9:
                Button_Training(1);
                break;
            case 10:
                Button_Training(2);
                break;
            case 12:
                Button_Note();
                break;
        }
    }
    /// <summary>
    /// Each call subtracts deltaTime × pri_spd from pri_tim and steps only once it reaches 0. The
    /// step is 5 up, or 5 down when _d is true. After a step the timer resets to 0.2 and the speed
    /// grows by 0.2 until it passes 3, then is held at 3. So at speed 1 a step happens every 0.2 s.
    /// </summary>
    public void Button_Price(bool _d) {
        if(database._bas == null) { return; }
        pri_tim -= Time.deltaTime * pri_spd;
        if(pri_tim > 0) { return; }
        // _pri = 120 + floor(s_cha × 0.1) × 10; s_cha 37 gives 150. Sound 0 plays when the price
        // before the step lies strictly between 10 and _pri.
        int _pri = 120 + Mathf.FloorToInt((Mathf.Floor(database._bas.s_cha * 0.1f) * 10));
        if(database._bas.d_pri > 10 && database._bas.d_pri < _pri) {
            database.Play_Sfx(0);
        }
        pri_tim = 0.2f;
        pri_spd = (pri_spd > 3 ? 3 : pri_spd + 0.2f);
        database._bas.d_pri += 5 * (_d ? -1 : 1);
        database.Basic_Create();
        if(t_pri != null) { t_pri.text = database._bas.d_pri.ToString() + "C"; }
    }
    public void Button_Enter() {
        // The player moves inside the fade callback, and the customer follows to the same spot
        // after 0.5 s.
        database.Fade_On(4, () => {
            if(o_ply != null) { o_ply.transform.position = _vec; }
        });
        Invoke("Button_Enter_", 0.5f);
        database.Play_Sfx(5);
    }
    void Button_Enter_() {
        if(_customer != null) {
            _customer.transform.position = _vec;
        }
    }
    public void Event_Enter(int _b) {
        pri_ent = _b;
    }
    /// <summary>
    /// If a result box is showing, the targeted active is ended. Then every box except sub closes,
    /// the pause lifts and any customer is sent away.
    /// </summary>
    public void Button_Off() {
        if(Box_Active(_box.succ) || Box_Active(_box.fail)) {
            if(o_atv != null) {
                if(_ord >= 0 && o_atv.Length > _ord && o_atv[_ord] != null) {
                    o_atv[_ord]._end = true;
                }
            }
        }
        Box_Off();
        database._pause = false;
        if(_customer != null) {
            _customer._follow = false;
            _customer._end = true;
            _customer.transform.localPosition = new Vector3(_customer.transform.localPosition.x, Random.Range(-27, -32) * 0.0625f, -1.0f);
        }
        _customer = null;
    }
    public void Button_Option() {
        // Refused while the player's _pos is 2 or more. Each toggle resets the selection to 0, and
        // the pause follows the panel's visibility.
        if(database.o_ply != null && database.o_ply._pos >= 2) { return; }
        if(o_opt == null) { return; }
        _opt = 0;
        Event_Option(0);
        o_opt.SetActive(o_opt.activeSelf == true ? false : true);
        database._pause = o_opt.activeSelf;
    }
    public void Button_Option_Act() {
        database.Play_Sfx(1);
        // 0 saves, 1 asks before going to the title, 2 opens settings.
        switch(_opt) {
            case 0:
                database.Save_On(false);
                break;
            case 1:
                Button_Title();
                break;
            case 2:
                database.Setting_On();
                break;
        }
    }
    public void Button_Title() {
        // Button_Title_ is passed as the confirm action, so nothing changes if the dialog is
        // dismissed.
        database.Caution_On(database.Text_Load(42, 2), Button_Title_);
    }
    void Button_Title_() {
        database._pause = false;
        if(o_opt != null) { o_opt.SetActive(false); }
        // Passing true also hides the sub box, which a plain Box_Off keeps.
        Box_Off(true);
        database.Title_On(true);
    }
    /// <summary>
    /// With _f true, _a goes into the first free slot unless found earlier, and is not registered
    /// when all five slots are full. With _f false, the first matching slot is cleared.
    /// </summary>
    public void Tout_On(active _a, bool _f) {
        if(o_atv == null || o_atv.Length < 5) { o_atv = new active[5]; }
        for(int i = 0; i < o_atv.Length; i++) {
            if(_f) {
                if(o_atv[i] == _a) { break; }
                if(o_atv[i] == null) { o_atv[i] = _a; break; }
            }
            else {
                if(o_atv[i] == _a) { o_atv[i] = null; break; }
            }
        }
    }
    /// <summary>
    /// Maps an area type to text id and sub action; a note also stores which note text to show.
    /// </summary>
    public void Event_On(bool _b, int _types, Transform _pos = null, int _noteNum = 0) {
        switch(_types) {
            case (int)place._type.sleep: Event_Switcher(_b, 22, 1); break;
            case (int)place._type.shower: Event_Switcher(_b, 23, 2); break;
            case (int)place._type.store_itm: Event_Switcher(_b, 24, 3); break;
            case (int)place._type.store_clt: Event_Switcher(_b, 27, 4); break;
            case (int)place._type.inven_itm: Event_Switcher(_b, 31, 5); break;
            case (int)place._type.inven_clt: Event_Switcher(_b, 32, 6); break;
            case (int)place._type.salon: Event_Switcher(_b, 36, 7); break;
            case (int)place._type.train_str: Event_Switcher(_b, 37, 8); break;
            case (int)place._type.train_int: Event_Switcher(_b, 38, 9); break;
            case (int)place._type.train_reg: Event_Switcher(_b, 39, 10); break;
            // Only the note area stores which note text Button_Note shows.
            case (int)place._type.note: Event_Switcher(_b, 42, 12); _not = _noteNum; break;
            // Sub action 16 has no case in Button_Sub.
            case (int)place._type.key: Event_Switcher(_b, 58, 16); break;
            case (int)place._type.price: //현재 시세
                if(Box_Exist(_box.pric)) {
                    o_box[(int)_box.pric].SetActive(_b);
                }
                if(t_pri != null) {
                    if(database._bas != null)
                        t_pri.text = database._bas.d_pri.ToString() + "C";
                }
                break;
            case (int)place._type.enter: //손님 오기 전 버튼
                if(Box_Exist(_box.rtrn)) {
                    // While the entrance box shows, the rtrn box drops to -176, swapping places
                    // with the tout box set in Tout_Check.
                    o_box[(int)_box.rtrn].transform.localPosition = new Vector3(0, _b ? -176 : -128, 0);
                }
                if(Box_Exist(_box.entr)) {
                    o_box[(int)_box.entr].SetActive(_b);
                }
                if(_pos != null) { _vec = _pos.position; }
                break;
        }
    }
    /// <summary>
    /// Hiding sets sub_typ to 0, so Z then runs nothing; the text is still loaded when hiding.
    /// </summary>
    void Event_Switcher(bool _b, int _textNum, int _subNum, string _subs = "") {
        if(Box_Exist(_box.sub)) { o_box[(int)_box.sub].SetActive(_b); }
        if(t_sub != null) { t_sub.text = database.Text_Load(_textNum, 0, _subs); }
        sub_typ = _b ? _subNum : 0;
    }
    /// <summary>
    /// Shows or hides the start box and stores the data Button_Start reads for the current _typ.
    /// </summary>
    public void Place_On(bool _b, int _types, Vector3Ints[] _information) {
        if(Box_Exist(_box.strt)) {
            o_box[(int)_box.strt].SetActive(_b);
        }
        _info = _information;
    }
    /// <summary>
    /// On showing, it resets the spawner and the player, closes the option panel and hides every
    /// box but sub.
    /// </summary>
    public void Tout_Box_On(bool _on) {
        gameObject.SetActive(_on);
        if(_on == false) { return; }
        if(o_act != null) { o_act.Active_Reset(); }
        if(o_ply != null) { o_ply.Player_Reset(); }
        if(o_opt != null) { o_opt.SetActive(false); }
        Box_Off();
    }
    bool Box_Exist(_box j) {
        int _num = (int)j;
        // Guards against a missing array, a short array or an empty slot before any index is used.
        if(o_box == null || o_box.Length <= _num || o_box[_num] == null) { return false; }
        return true;
    }
    bool Box_Active(_box j) {
        int _num = (int)j;
        if(Box_Exist(j) == false || o_box[_num].activeSelf == false) { return false; }
        return true;
    }
    /// <summary>
    /// Shows only box j, but it stops at the first empty slot, so boxes after it keep their state;
    /// Box_Off skips empty slots instead.
    /// </summary>
    void Box_On(_box j) {
        if(o_box == null) { return; }
        for(int i = 0; i < o_box.Length; i++) {
            if(o_box[i] == null) { return; }
            o_box[i].SetActive((int)j == i ? true : false);
        }
    }
    /// <summary>
    /// Also cancels a pending Button_Tout_, so closing the boxes during the wait stops the roll.
    /// </summary>
    void Box_Off(bool _all = false) {
        CancelInvoke("Button_Tout_");
        if(o_box == null) { return; }
        for(int i = 0; i < o_box.Length; i++) {
            if(o_box[i] == null) { continue; }
            if(_all || i != (int)_box.sub) { o_box[i].SetActive(false); }
        }
    }
}
