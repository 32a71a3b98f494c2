/*
 * Drives a three-slot save or load menu. Save_On opens it in either mode and refreshes each slot,
 * and keys or buttons move a cursor and pick a slot. Caution_On asks for confirmation through the
 * database. Its callback, Caution_Act, either decrypts the slot file into the database's Basic
 * data or encrypts and writes that data, then shows a notice and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class save : MonoBehaviour
{
    public database database;
    public save_sub[] _subs;
    public Text t_name;

    int _num;
    int _ord;

    [HideInInspector] public bool _load;

    void Start()
    {
        if (database == null) database = GameObject.FindWithTag("database").GetComponent<database>();
        Button_Off();
    }

    void Update()
    {
        // Input is ignored while the database's o_ctn object is active.
        if (database.o_ctn?.gameObject.activeSelf ?? false) return;
        if (Input.GetKeyUp(KeyCode.Z))
        {
            Option_Act();
            database.Play_Sfx(1);
        }

        if (Input.GetKeyUp(KeyCode.X) || Input.GetMouseButtonUp(1))
        {
            Button_Off();
            database.Play_Sfx(1);
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Option_Next(true);
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Option_Next(false);
        }
    }
    void Option_Next(bool _back)
    {
        int ch = _ord + (_back ? -1 : 1);
        // The cursor wraps over 0 to 2: up from 0 gives -1 and becomes 2, and down from 2 gives 3
        // and becomes 0.
        ch = ch < 0 ? 2 : ch > 2 ? 0 : ch;
        Event_Option(ch);
    }
    public void Event_Option(int j)
    {
        if (_ord != j) database.Play_Sfx(2);
        _ord = j;
        if (_subs == null) return;
        for (int i = 0; i < _subs.Length; i++)
        {
            if (_subs[i] == null) continue;
            _subs[i].Check_On(i == _ord);
        }
    }
    public void Option_Act()
    {
        _num = _ord;
        if (_subs?.Length <= _num) return;
        _subs[_num].Button_Save();
    }
    public void Save_On(bool _l)
    {
        gameObject.SetActive(true);
        if (t_name != null) t_name.text = database.Text_Load(_l ? 46 : 45, 0);
        _load = _l;
        if (_subs == null) return;
        for (int i = 0; i < _subs.Length; i++)
        {
            if (_subs[i] == null) continue;
            _subs[i].Save_On();
        }
    }
    public void Button_Off()
    {
        gameObject.SetActive(false);
    }

    public void Caution_On(int _n)
    {
        _num = _n;
        // Slot numbers are shown from 1, so slot 0 reads as 1.
        string _cau = database.Text_Load(_load ? 40 : 39, 2, (_num + 1).ToString());
        database.Caution_On(_cau, Caution_Act);
    }

    void Caution_Act()
    {
        // the slot file: the encrypted <Basic> inside <Data>
        string _path = "Data/Save/save_" + _num;
        System.Xml.Serialization.XmlSerializer _xs = new System.Xml.Serialization.XmlSerializer(typeof(Basic));
        if (_load)
        {
            System.Xml.XmlDocument _doc = new System.Xml.XmlDocument();
            _doc.Load(_path);
            // The decrypted Basic must be set before Basic_Create and Body_Load rebuild the game
            // from it.
            database._bas = (Basic)_xs.Deserialize(new System.IO.StringReader(EnDe.Decrypt(_doc["Data"].InnerText)));
            database.Basic_Create();
            if (database.o_ply != null) database.o_ply.Body_Load();
            database.Title_On(false);
        }
        else
        {
            System.IO.StringWriter _sw = new System.IO.StringWriter();
            // Leaving out the XML declaration makes the plaintext a bare <Basic> element, which
            // save_sub can put back as the inner XML of <Data> and find with SelectNodes.
            using (System.Xml.XmlWriter _w = System.Xml.XmlWriter.Create(_sw, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                _xs.Serialize(_w, database._bas);
            }
            System.IO.Directory.CreateDirectory("Data/Save");
            System.IO.File.WriteAllText(_path, "<Data>" + EnDe.Encrypt(_sw.ToString()) + "</Data>");
        }
        database.Notice_On(19, "");
        Button_Off();
    }
}
