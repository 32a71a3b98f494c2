/*
 * Shows one save slot and forwards its selection to the parent menu. Save_On decrypts the slot
 * file, if there is one, reads the day and coin values from its Basic element and shows them,
 * switching between the filled and empty views. Button_Save asks the parent to confirm, except for
 * an empty slot in load mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class save_sub : MonoBehaviour
{
    public database database;
    public save _parents;

    public Text t_coi;
    public Text t_dat;

    public GameObject o_act;
    public GameObject o_emp;
    public GameObject o_chk;

    public int _num = 0;

    void Start()
    {
        if (database == null) database = GameObject.FindWithTag("database").GetComponent<database>();
    }

    public void Button_Save()
    {
        if (o_emp?.activeSelf ?? false)
        {
            if (_parents?._load ?? false) return;
        }
        if (_parents != null) _parents.Caution_On(_num);
    }

    public void Save_On()
    {
        int _gld;
        int _date;
        bool _exist;
        Loading_Data(out _gld, out _date, out _exist, _num);

        int _mon = 1;
        int _day = 1;
        // Zero is written out directly because the #,### pattern prints nothing for 0; 1234567
        // shows as 1,234,567.
        t_coi.text = "COIN :  " + (_gld == 0 ? (object)_gld : string.Format("{0:#,###}", _gld)) + "C";
        database.Int_to_Date(ref _mon, ref _day, _date);
        if (t_dat != null) t_dat.text = "DATE :  " + database.Month_Out(_mon) + " / " + _day.ToString();

        if (o_act != null) o_act.SetActive(_exist);
        if (o_emp != null) o_emp.SetActive(!_exist);
    }

    public void Check_On(bool _b)
    {
        if (o_chk == null) return;
        o_chk.SetActive(_b);
    }

    void Loading_Data(out int _c, out int _d, out bool _exist, int i)
    {
        string _str = "Data/Save/save_" + i;
        _c = 0;
        // Without a file, the slot shows 0 coins and day 1.
        _d = 1;
        _exist = false;
        if (System.IO.File.Exists(_str))
        {
            _exist = true;

            System.Xml.XmlDocument _doc = new System.Xml.XmlDocument();
            _doc.Load(_str);

            System.Xml.XmlElement _ele = _doc["Data"];
            string _s = EnDe.Decrypt(_ele.InnerText);
            // Setting InnerXml turns the decrypted text back into elements, so Basic can be
            // selected.
            _ele.InnerXml = _s;

            foreach (System.Xml.XmlNode _node in _ele.SelectNodes("Basic"))
            {
                Read_Int(_node, ref _d, "s_day");
                Read_Int(_node, ref _c, "d_gld");
            }
        }
    }
    static void Read_Int(System.Xml.XmlNode _node, ref int _ref, string _st)
    {
        int _val;
        // A missing or non-numeric element leaves the default in place.
        if (_node.SelectSingleNode(_st) != null) if (int.TryParse(_node.SelectSingleNode(_st).InnerText, out _val)) _ref = _val;
    }
}
