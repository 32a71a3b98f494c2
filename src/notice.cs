/*
 * Shows short timed messages stacked on screen. Notice_On clones the template, sets its text and
 * pushes it into slot 0 of a five-slot array, shifting the others down; it refuses when all five
 * slots are taken. Each clone destroys itself after 3 seconds, and Update packs the remaining
 * entries to the front and lays them out top to bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class notice : MonoBehaviour
{
    public database database;

    public notice _obj;

    public Text _txt;
    public RectTransform _rect;
    public notice[] _objs;

    void Start()
    {
        if (database == null) database = GameObject.FindWithTag("database").GetComponent<database>();
    }

    void Update()
    {
        if (_objs == null) return;

        // Destroyed notices compare equal to null in Unity, so this pass drops them and keeps the
        // order of the rest: entries in slots 0 and 3 end up in 0 and 1.
        notice[] _ntc_o = new notice[5];
        int _cnt = 0;
        for (int _i = 0; _i < _ntc_o.Length; _i++)
        {
            for (int _j = _cnt; _j < _ntc_o.Length; _j++)
            {
                if (_j < _objs.Length)
                {
                    if (_objs[_j] != null)
                    {
                        _ntc_o[_i] = _objs[_j];
                        _cnt = _j + 1;
                        break;
                    }
                }
            }
        }
        _objs = _ntc_o;

        for (int j = 0; j < _objs.Length; j++)
        {
            if (_objs[j] == null || _objs[j]._rect == null) break;
            // Slot 0 sits at y 98 and each later slot 40 lower, so slot 4 is at -62.
            _objs[j]._rect.anchoredPosition = new Vector2(0f, 98 + (j * -40));
        }
    }

    public void Notice_On(int _n, string _st)
    {
        if (_obj == null) return;
        if (_objs == null) _objs = new notice[5];
        int _cc = 0;
        for (int i = 0; i < _objs.Length; i++)
        {
            if (_objs[i] == null) continue;
            _cc += 1;
        }

        if (_cc == _objs.Length) return;

        notice _nt = Instantiate(_obj, transform);
        if (_nt == null) return;
        _nt.Notice_Act(_n, _st);
        notice[] _ntc_o = new notice[5];
        _ntc_o[0] = _nt;
        for (int i = 1; i < _ntc_o.Length; i++)
        {
            if (i - 1 >= _objs.Length) break;
            _ntc_o[i] = _objs[i - 1];
        }

        _objs = _ntc_o;

    }
    public void Notice_Act(int _n, string _st)
    {
        gameObject.SetActive(true);
        if (_txt != null)
        {
            _txt.text = _st == "" ? database.Text_Load(_n, 2) : database.Text_Load(_n, 2, _st);
        }
        // Cancelling first restarts the 3-second timer when the same notice is shown again.
        CancelInvoke("Notice_Off");
        Invoke("Notice_Off", 3f);
    }

    public void Notice_Off()
    {
        Destroy(gameObject);
    }
}
