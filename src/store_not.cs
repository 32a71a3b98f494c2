/*
 * A shop confirmation popup. Notice_On fills it for one entry of type 0, 1, 2 or 3 and records the
 * type, index, price and count in fields. Button_Up changes the count for type 1 or the colour
 * index for type 3. Button_Use reads those fields, writes the purchase or the worn colour into
 * database._bas, and then closes the popup. Notice_On has to run before the key handlers, because
 * they read the stored fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class store_not : MonoBehaviour
{
    public database database;
    public store _parent;

    public Text t_com;
    public Text t_nam;
    public Text t_det;
    public Text t_cnt;
    public Text t_coi;
    public Image i_img;
    public Image i_clr;

    public GameObject o_set;
    
    int _typ;
    int _cnt;
    int _num;
    int _pri;
    int _pri_b;
    string _name;

    void Start()
    {
        if (database == null) { database = GameObject.FindWithTag("database").GetComponent<database>(); }
    }

    void Update()
    {
        // Closing and confirming work whenever the popup is active, even when the stepper panel is
        // hidden.
        if (Input.GetKeyUp(KeyCode.X) || Input.GetMouseButtonUp(1)) { Notice_Off(); }
        if (Input.GetKeyUp(KeyCode.Z)) { Button_Use(); }

        // Up and Down only act while o_set is shown, which Notice_On allows just for types 1 and
        // 3.
        if (o_set == null || o_set.activeSelf == false) { return; }
        if (Input.GetKeyUp(KeyCode.UpArrow)) { Button_Up(false); }
        if (Input.GetKeyUp(KeyCode.DownArrow)) { Button_Up(true); }
    }

    public void Notice_On(int _t, int _n, int _c, string _nm, Sprite _s)
    {
        gameObject.SetActive(true);

        _typ = _t;
        _num = _n;
        _pri_b = _c;
        _pri = _c;

        // Type 1 starts at a bundle of 5, so the initial _pri equals the base price given as _c.
        _cnt = (_t == 1)? 5 : 0;
        _name = _nm;

        // Types 0 and 1 share text entry 9. Types 2 and 3 map to entries 9 and 10 through 7 + _t.
        if (t_com != null) { t_com.text = database.Text_Load((_t == 0 || _t == 1)? 9 : 7 + _t, 2); }
        if (t_nam != null) { t_nam.text = _nm; }

        if (o_set != null) { o_set.SetActive(_t == 1 || _t == 3); }
        if (t_det != null) { t_det.text = database.Text_Load((_t == 3)? 30 : 29, 0) + " :"; }
        if (t_coi != null) { t_coi.text = _c.ToString() + "C"; t_coi.gameObject.SetActive(_t == 0 || _t == 1 || _t == 2); }
        if (t_cnt != null) { t_cnt.text = _cnt.ToString() + "EA"; t_cnt.gameObject.SetActive(_t == 1); }
        if (i_clr != null) 
        {
            // The preview starts at colour index 0 of the entry's palette.
            Color_On(ref i_clr, _num, 0);
            i_clr.gameObject.SetActive(_t == 3);
        }
        if (i_img != null)
        {
            Color_On(ref i_img, _num, 0);
            i_img.sprite = _s;
        }
    }

    void Color_On(ref Image _r, int _n, int _c)
    {
        // If the palette, entry or colour index is missing, the image keeps its current colour.
        if (_r == null || database.s_clrc == null) { return; }
        if (database.s_clrc.Length <= _n || database.s_clrc[_n] == null || database.s_clrc[_n]._clr == null || database.s_clrc[_n]._clr.Length <= _c) { return; }
        _r.color = database.s_clrc[_n]._clr[_c];
    }

    public void Notice_Off()
    {
        if (_parent != null) { _parent.Key_Check(); }
        gameObject.SetActive(false);
    }

    void Button_Use()
    {
        switch (_typ)
        {
            case 0:
                if (database._bas != null && database._bas.h_clt != null && database._bas.h_clt.Length > _num) 
                {
                    // Coin_Check returns from Button_Use entirely when gold is short. That skips
                    // Notice_Off and Basic_Create, so the popup stays open.
                    if (Coin_Check()) { return; }
                    database.Notice_On(14, _name);
                    database._bas.h_clt[_num] = 1;
                    database._bas.d_gld -= _pri;
                    break;
                } 
                break;
            case 1:
            case 2:
                if (database._bas != null && database._bas.h_itm != null && database._bas.h_itm.Length > _num) 
                {
                    if (Coin_Check()) { return; }
                    database.Notice_On(14, _name);
                    // Type 1 adds the chosen count; type 2 is owned and not worn (1) until the
                    // item bag wears it.
                    database._bas.h_itm[_num] = (_typ == 1)? database._bas.h_itm[_num] + _cnt : 1;
                    database._bas.d_gld -= _pri;
                }
                break;
            case 3:
                if (database._bas != null && database._bas.h_clt != null && database._bas.h_clt.Length > _num) 
                {
                    database.Notice_On(15, _name);
                    // A value of 2 or more marks the worn entry and stores its colour index (0–2).
                    // The loop below demotes every other worn entry to 1, so only one entry stays
                    // worn.
                    database._bas.h_clt[_num] = (2 + _cnt);

                    database._bas.i_clt = _num;
                    database._bas.c_clt = _cnt;

                    for (int i = 0; i < database._bas.h_clt.Length; i++) 
                    {
                        if (i == _num) { database._bas.h_clt[i] = (2 + _cnt); }
                        else if (database._bas.h_clt[i] >= 2) { database._bas.h_clt[i] = 1; }
                    }
                    if (database.o_ply != null) { database.o_ply.Body_Load(); }
                    if (_parent != null) { _parent.Button_Off(); }
                }
                break;
        }
        // This runs for every type, even when _num is out of range and nothing was written. Only a
        // failed Coin_Check skips it.
        Notice_Off();
        if (_parent != null) { _parent.Subs_On(); }

        database.Basic_Create();
        database.Play_Sfx(3);

        bool Coin_Check()
        {
            if (_pri > database._bas.d_gld)
            {
                database.Notice_On(18, "");
                database.Play_Sfx(4);
                return true;
            }
            return false;
        }
    }

    public void Button_Up(bool _down)
    {
        database.Play_Sfx(1);

        // Type 1 moves in steps of 5 units and type 3 in steps of one colour.
        _cnt += ((_down)? -1 : 1) * ((_typ == 1)? 5 : 1);

        // Type 1 is clamped to 5–20, while type 3 wraps around 0–2. For example, pressing down at
        // 0 gives -1, which becomes 2.
        if (_typ == 1 && _cnt <= 0) { _cnt = 5; }
        if (_typ == 3 && _cnt < 0) { _cnt = 2; }
        if (_typ == 1 && _cnt > 20) { _cnt = 20; }
        if (_typ == 3 && _cnt > 2) { _cnt = 0; }

        if (_typ == 1)
        {
            // The price scales with the bundle size. With a base of 100 and a count of 15, the
            // price is 100 × 3.0 = 300.
            _pri = Mathf.RoundToInt(_pri_b * (_cnt * 0.2f));
            if (t_cnt != null) { t_cnt.text = _cnt.ToString() + "EA"; }
            if (t_coi != null) { t_coi.text = _pri.ToString() + "C"; }
        }
        else
        {
            // Other types recolour both previews with the stepped index. Color_On ignores an index
            // that the palette does not have.
            Color_On(ref i_img, _num, _cnt);
            Color_On(ref i_clr, _num, _cnt);
        }
    }
}
