/*
 * Shared base for walkers and the player. It holds the database reference and the animation
 * position _ord, plus bounds-checked helpers that copy sprites, offsets and colours from database
 * tables into renderers. Most helpers leave their target unchanged on a bad index, while Sprite_On
 * and the two-index Sprite_Load clear it instead. Order_Out advances _ord and the stage counter
 * _seq each frame.
 */
using UnityEngine;

/// <summary>
/// Renderer handles for one layered character, with the sprite sets and pose offsets loaded into
/// them.
/// </summary>
[System.Serializable] public class Parts {
    public SpriteRenderer body, eyes, hair, clth, band;

    public Vector2[] v_pose;

    public Sprite[] s_body, s_eyes, s_hair, s_clth, p_body, p_clth;
}

[System.Serializable] public class body_parents : MonoBehaviour {
    /// <summary>
    /// _ord is public so a partner can read it and stay in step.
    /// </summary>
    [HideInInspector] public float _ord;

    public database database;

    protected void Body_Flip (SpriteRenderer _t, bool _f) {
        if (_t == null) { return; }

        // Flipping negates x scale, which also mirrors every child renderer.
        int _v = _f ? -1 : 1;

        _t.transform.localScale = new Vector3(_v, 1, 1);
    }

    protected void Sprite_On (ref SpriteRenderer _r, Sprite[] _s, int _v) {
        if (_r == null) { return; }

        // A bad index clears the sprite instead of keeping the last frame.
        _r.sprite = _s == null || _s.Length <= _v || _v < 0 ? null : _s[_v];
    }

    protected void Sprite_Load (ref Sprite[] _r, Sprites[] _s, int _v) {
        if (_s == null || _s.Length <= _v || _v < 0 || _s[_v] == null) { return; }

        _r = _s[_v]._spr;
    }

    protected void Sprite_Load (ref Sprite[] _r, Sprites_Array[] _s, int _v, int _y) {
        // This overload clears the target first, so a failed lookup leaves null, unlike the
        // single-index overload.
        _r = null;
        if (_s == null || _s.Length <= _v || _v < 0 || _s[_v] == null || _s[_v]._spr == null || _s[_v]._spr.Length <= _y ||
            _y < 0 || _s[_v]._spr[_y] == null) {
            return;
        }

        _r = _s[_v]._spr[_y]._spr;
    }

    protected void Vector_Load (ref Vector2[] _r, Vectors[] _s, int _v) {
        if (_s == null || _s.Length <= _v || _v < 0 || _s[_v] == null) { return; }

        _r = _s[_v]._vec;
    }

    protected void Order_Out (out int _min, out int _max, ref float _ord, ref int _seq, float _speed, int _typ, bool _skip, bool _stop) {
        float _v = Time.deltaTime;

        _min = 0;
        _max = 0;

        switch (_typ) {
            case 0: _ord = 0; break;
            // Walking loops frames 1 to 9 at _speed frames per second.
            case 1: _ord += _v * _speed; _min = 1; _max = 9; break;
            default:
                // Poses run at 8 frames per second through stages chosen by _seq: 0 gives frames
                // 0–2, 1–5 give 3–8, 6–11 give 9–12, 12 gives 13–33, and anything higher holds
                // frame 33.
                _ord += _v * 8;

                if (_seq == 0) { _min =  0; _max =  2;
                } else if (_seq < 6) { _min =  3; _max =  8; if (_skip && _seq >= 3) { _seq =  6; }
                } else if (_seq < 12) { _min =  9; _max = 12; if (_skip && _seq >= 9) { _seq = 12; }
                } else if (_seq < 13) { _min = 13; _max = 33;
                } else { _min = 33; _max = 33; _seq = 13; }

                if (_ord > _max) {
                    // _stop freezes _seq except in stage 0, so a stopped pose loops its current
                    // stage.
                    if (!_stop || _seq == 0) { _seq++; }
                }
                break;
        }

        // For example, with _seq 5 and _ord 8.1, _seq becomes 6 and _ord wraps to 3. On the next
        // frame the new range 9–12 raises it to 9.
        _ord = _ord > _max ? _min : _ord < _min ? _min : _ord;
    }

    protected void Position_Change (ref SpriteRenderer _i, Vector2[] _r, int _num, float _z) {
        if (_i == null || _r == null || _r.Length <= _num || _num < 0) { return; }

        // Offsets are stored in pixels at 16 per unit, and _z steps by 0.001 toward negative z.
        Vector3 _m = new Vector3(_r[_num].x * 0.0625f, _r[_num].y * 0.0625f, _z * -0.001f);

        _i.transform.localPosition = _m;
    }

    protected void Color_Load (ref SpriteRenderer _r, Colors[] _c, Vector2Int _v) {
        if (_r == null || _c == null || _v.x < 0 || _v.y < 0 || _c.Length <= _v.x || _c[_v.x] == null) { return; }
        if (_c[_v.x]._clr == null || _c[_v.x]._clr.Length <= _v.y) { return; }

        _r.color = _c[_v.x]._clr[_v.y];
    }
}
