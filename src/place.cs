/*
 * A trigger spot that tells database.o_tot when the player moves into or out of its range, and
 * shows o_chk while the player is in range. It turns itself off while the player poses. It also
 * turns off when its type does not fit whether the tout currently has a customer. Customer-related
 * types report through Place_On with _info, and the others through Event_On with _pos and _note.
 */
using UnityEngine;
using System.Linq;

public class place : MonoBehaviour {
    public _type t_plc;
    public database database;

    public GameObject o_chk;

    public float   _size;
    public int     _note;
    public Vector3Ints[] _info;
    public Transform _pos;

    /// <summary>
    /// These types stay active while a customer is present.
    /// </summary>
    int[] cus_get = new int[]{
        (int)_type.sexplace, (int)_type.enter, (int)_type.sucplace, (int)_type.give,
    };

    /// <summary>
    /// These types need a customer and report through Place_On.
    /// </summary>
    int[] cus_nul = new int[]{
        (int)_type.sexplace,                   (int)_type.sucplace, (int)_type.give,
    };
    
    bool _dis;

    void Start () {
        if (database == null) { database = GameObject.FindWithTag("database").GetComponent<database>(); }
    }

    void Update () {
        Place_On((int)t_plc);
    }

    void Place_On (int _types) {
        if (
            database.o_tot == null || database.o_ply == null || database.o_ply._pos >= 2 ||
            (database.o_tot._customer != null && !cus_get.Contains(_types)) ||
            (database.o_tot._customer == null &&  cus_nul.Contains(_types))
        ) {
            if (o_chk != null) { o_chk.SetActive(false); }
            // Counts as out of range, so the tout is notified again once suppression ends.
            _dis = false;
            return;
        }

        Vector2 _p = database.o_ply.transform.position;
        Vector2 _t = transform.position;

        // Range is at least 1 unit either side.
        _size = _size < 1 ? 1 : _size;

        bool _b = Mathf.Abs(_p.x - _t.x) < _size && Mathf.Abs(_p.y - _t.y) < 2;

        if (_dis == _b) { return; }

        _dis  = _b;

        // _pos defaults to this object's own transform.
        if (_pos == null) { _pos = transform; }
        
        if (cus_nul.Contains(_types)) {
            database.o_tot.Place_On(_dis, _types, _info);
        } else {
            database.o_tot.Event_On(_dis, _types, _pos, _note);
        }
        
        if (o_chk != null) { o_chk.SetActive(_dis); }
    }

    /// <summary>
    /// The numeric order is significant: a scene stores each place's type as its number.
    /// </summary>
    public enum _type {
        sleep, sexplace, price, enter, shower, store_itm, store_clt, inven_itm,
        inven_clt, salon, train_str, train_int, train_reg, glory_hle, note, pay, bed,
        sucplace, custom, give, get, back, key
    }
}
