/*
 * Encrypts XML data files and loads game tables into the shared database. Record_Each encrypts the
 * content of Data/<name>.xml into Data/_<name>.xml, and Load_Item decrypts that copy to fill two
 * integer tables. Input_Vector and Input_Color parse the database's vector and color text assets.
 * The Read_ methods share one layout: an element whose children carry a Length attribute for the
 * count and an attribute <element>_k holding an underscore-separated list, which Inverter_Int or
 * Inverter_Color splits and parses.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using System.Text;

public class encoder : MonoBehaviour
{
    public database database;

    public void Record_Each(string _name)
    {
        if (database == null) return;
        if (File.Exists("Data/" + _name + ".xml")) Record_Act(_name);
    }
    void Record_Act(string _name)
    {
        XmlDocument _doc = new XmlDocument();
        string _st = "Data/" + _name + ".xml";
        _doc.Load(_st);

        XmlNode _node = null;

        // Keeps the last top-level node; for a file with a declaration followed by one root
        // element, this is the root.
        foreach (XmlNode _sub in _doc)
        {
            _node = _sub;
        }

        if (_node == null) return;

        // The whole inner markup becomes one Base64 string. RemoveAll also drops the node's
        // attributes, so only the element name survives in the copy, and the source file is left
        // as it was.
        string _str = EnDe.Encrypt(_node.InnerXml);
        _node.RemoveAll();
        _node.InnerText = _str;

        _doc.Save("Data/_" + _name + ".xml");
    }

    public void Load_Item(string _name)
    {
        if (database == null) return;
        if (File.Exists("Data/_" + _name + ".xml")) Input_Item(_name);
    }

    void Input_Item(string _name)
    {
        XmlDocument _doc = new XmlDocument();
        string _st = "Data/_" + _name + ".xml";
        _doc.Load(_st);

        // The root element must be named exactly like _name, otherwise nothing is loaded.
        XmlElement _ele = _doc[_name];
        if (_ele == null) return;
        string _str = EnDe.Decrypt(_ele.InnerText);
        // Setting InnerXml parses the plaintext back into child elements, so Read_Ints can find
        // item_0 and item_1 by name.
        _ele.InnerXml = _str;

        Read_Ints(_ele, ref database.i_clt, "item_0");
        Read_Ints(_ele, ref database.i_itm, "item_1");
    }

    public void Input_Vector()
    {
        if (database == null) return;
        if (database.ast_vec == null) return;

        XmlDocument _doc = new XmlDocument();
        _doc.Load(new StringReader(database.ast_vec.text));

        XmlElement _ele = _doc["vector"];

        Read_Vectors(_ele, ref database.v_pose, "item_0");
        Read_Vectors(_ele, ref database.v_man, "item_1");
    }

    public void Input_Color()
    {
        if (database == null) return;
        if (database.ast_clr == null) return;

        XmlDocument _doc = new XmlDocument();
        _doc.Load(new StringReader(database.ast_clr.text));

        XmlElement _ele = _doc["color"];

        // The three plain color lists come from item_0 to item_2 and the color sets from item_3,
        // so the asset must keep that numbering.
        database.s_clrs = new Colors[3];
        for (int _i = 0; _i < 3; _i++)
        {
            Read_Colors(_ele, ref database.s_clrs[_i], "item_" + _i);
        }

        Read_Color_Sets(_ele, ref database.s_clrc, "item_3");
    }

    /// <summary>
    /// Splits attribute _st on '_' into at most 20 segments of up to 20 stored characters, parses
    /// each as an int and returns one value per segment. An absent attribute reads as an empty
    /// string and returns an empty array. Example: in "3_15", '3' goes to row 0, '_' moves to row
    /// 1, and "15" goes there, so _max_x is 2 and the result is {3, 15}.
    /// </summary>
    void Inverter_Int(XmlElement _node, string _st, out int[] _out)
    {
        _out = new int[0];
        string _input_st = "";
        if (_node.GetAttribute(_st) != null) _input_st = _node.GetAttribute(_st);
        if (_input_st == "") return;

        char[] _input_str = _input_st.ToCharArray();
        char[,] _output_str = new char[20, 20];

        int _x = 0;
        int _y = 0;
        int _max_x = 1;

        for (int _i = 0; _i < _input_str.Length; _i++)
        {
            if (_x >= _output_str.GetLength(0)) break;
            if (_input_str[_i] == '_')
            {
                _x++;
                _max_x++;
                _y = 0;
                continue;
            }

            // Characters past the 20th of a segment are skipped, so only the first 20 characters
            // of a long segment are stored.
            if (_x < _output_str.GetLength(0) && _y < _output_str.GetLength(1)) _output_str[_x, _y] = _input_str[_i];
            _y++;
        }

        string[] _arr_str = new string[_output_str.GetLength(0)];
        for (int _i = 0; _i < _arr_str.Length; _i++)
        {
            char[] _char_arr = new char[_output_str.GetLength(1)];
            for (int _j = 0; _j < _char_arr.Length; _j++)
            {
                _char_arr[_j] = _output_str[_i, _j];
            }
            _arr_str[_i] = new string(_char_arr);
        }

        int[] _arr_int = new int[_output_str.GetLength(0)];
        for (int _i = 0; _i < _output_str.GetLength(0); _i++)
        {
            int _temp_val = 0;
            // A segment that TryParse rejects stays 0 instead of failing the whole list.
            if (int.TryParse(_arr_str[_i], out _temp_val)) _arr_int[_i] = _temp_val;
        }

        _out = new int[_max_x];
        for (int _i = 0; _i < _max_x; _i++)
        {
            _out[_i] = _arr_int[_i];
        }
    }

    /// <summary>
    /// Works like Inverter_Int with at most 5 segments. It keeps the first 7 characters of each
    /// segment, the length of an HTML color such as #FF0000, and parses them with ColorUtility, so
    /// "#FF0000_#00FF00" gives red, then green.
    /// </summary>
    void Inverter_Color(XmlElement _node, string _st, out Color[] _out)
    {
        _out = new Color[0];
        string _input_st = "";
        if (_node.GetAttribute(_st) != null) _input_st = _node.GetAttribute(_st);
        if (_input_st == "") return;

        char[] _input_str = _input_st.ToCharArray();
        char[,] _output_str = new char[5, 20];

        int _x = 0;
        int _y = 0;
        int _max_x = 1;

        for (int _i = 0; _i < _input_str.Length; _i++)
        {
            if (_x >= _output_str.GetLength(0)) break;
            if (_input_str[_i] == '_')
            {
                _x++;
                _max_x++;
                _y = 0;
                continue;
            }

            if (_x < _output_str.GetLength(0) && _y < _output_str.GetLength(1)) _output_str[_x, _y] = _input_str[_i];
            _y++;
        }

        string[] _arr_str = new string[_output_str.GetLength(0)];
        for (int _i = 0; _i < _arr_str.Length; _i++)
        {
            char[] _char_arr = new char[_output_str.GetLength(1)];
            for (int _j = 0; _j < _char_arr.Length; _j++)
            {
                _char_arr[_j] = _output_str[_i, _j];
            }
            _arr_str[_i] = new string(_char_arr);
            _arr_str[_i] = _arr_str[_i].Substring(0, 7);
        }

        Color[] _arr_col = new Color[_output_str.GetLength(0)];
        for (int _i = 0; _i < _output_str.GetLength(0); _i++)
        {
            Color _outc = new Color();
            ColorUtility.TryParseHtmlString(_arr_str[_i], out _outc);
            _arr_col[_i] = _outc;
        }

        _out = new Color[_max_x];
        for (int _i = 0; _i < _max_x; _i++)
        {
            _out[_i] = _arr_col[_i];
        }
    }

    /// <summary>
    /// Counts children named _st_0, _st_1 and so on, stopping at the first gap or at 100; with
    /// item_0_0 and item_0_2 present but no item_0_1, the size is 1.
    /// </summary>
    int Element_Size(XmlElement Element, string _st)
    {
        int _size = 0;

        for (int _i = 0; _i < 100; _i++)
        {
            if (Element[_st + "_" + _i] == null) break;
            _size += 1;
        }
        return _size;
    }

    /// <summary>
    /// The count comes from the first child whose Length attribute parses, and child k must hold
    /// its list in attribute _st_k. A child with an empty list does not advance the index, so the
    /// next child is looked up under the same k. Slots past the filled ones stay null. If element
    /// _st is absent, the existing array is left untouched.
    /// </summary>
    void Read_Ints(XmlElement Element, ref Ints[] _array, string _st)
    {
        int _csize = 0;
        XmlElement _data = Element[_st];
        if (_data == null) return;
        foreach (XmlElement _s in _data.ChildNodes)
        {
            if (_s.GetAttribute("Length") != "")
            {
                int _ss;
                if (int.TryParse(_s.GetAttribute("Length"), out _ss))
                {
                    _csize = _ss;
                    break;
                }
            }
        }

        int _num = 0;
        _array = new Ints[_csize];

        foreach (XmlElement _s in _data.ChildNodes)
        {
            if (_csize > 0 && _csize > _num)
            {
                int[] _temp;
                Inverter_Int(_s, _st + "_" + _num, out _temp);
                if (_temp != null && _temp.Length > 0)
                {
                    _array[_num] = new Ints();
                    _array[_num]._ints = new int[_temp.Length];
                    for (int _i = 0; _i < _temp.Length; _i++)
                    {
                        _array[_num]._ints[_i] = _temp[_i];
                    }
                    _num += 1;
                }
            }
        }
    }

    /// <summary>
    /// Element_Size sets the count, so the item_N_0, item_N_1 numbering must have no gaps.
    /// </summary>
    void Read_Vectors(XmlElement Element, ref Vectors[] _array, string _st)
    {
        int _size = Element_Size(Element, _st);
        _array = new Vectors[_size];
        for (int _i = 0; _i < _size; _i++)
        {
            Read_Vector(Element, ref _array[_i], _st + "_" + _i);
        }
    }
    /// <summary>
    /// Each list needs at least two numbers, and the first two become x and y; _name records the
    /// element name, such as item_0_1.
    /// </summary>
    void Read_Vector(XmlElement Element, ref Vectors _array, string _st)
    {
        int _asize = 0;
        XmlElement _data = Element[_st];
        if (_data == null) return;
        foreach (XmlElement _s in _data.ChildNodes)
        {
            if (_s.GetAttribute("Length") != "")
            {
                int _ss;
                if (int.TryParse(_s.GetAttribute("Length"), out _ss))
                {
                    _asize = _ss;
                    break;
                }
            }
        }

        int _num = 0;

        _array = new Vectors();
        _array._name = _st;
        _array._vec = new Vector2[_asize];


        foreach (XmlElement _s in _data.ChildNodes)
        {
            if (_asize > 0 && _asize > _num)
            {
                int[] _out;
                Inverter_Int(_s, _st + "_" + _num, out _out);
                if (_out != null && _out.Length > 1)
                {
                    _array._vec[_num] = new Vector2(_out[0], _out[1]);
                    _num += 1;
                }
            }
        }
    }
    /// <summary>
    /// Takes the first color of each child's list; the result is named after the element, such as
    /// item_2.
    /// </summary>
    void Read_Colors(XmlElement Element, ref Colors _array, string _st)
    {
        int _csize = 0;
        XmlElement _data = Element[_st];
        if (_data == null) return;
        foreach (XmlElement _s in _data.ChildNodes)
        {
            if (_s.GetAttribute("Length") != "")
            {
                int _ss;
                if (int.TryParse(_s.GetAttribute("Length"), out _ss))
                {
                    _csize = _ss;
                    break;
                }
            }
        }

        int _num = 0;

        _array = new Colors();
        _array._name = _st;
        _array._clr = new Color[_csize];


        foreach (XmlElement _s in _data.ChildNodes)
        {
            if (_csize > 0 && _csize > _num)
            {
                Color[] _out;
                Inverter_Color(_s, _st + "_" + _num, out _out);
                if (_out != null && _out.Length > 0)
                {
                    _array._clr[_num] = _out[0];
                    _num += 1;
                }
            }
        }
    }
    /// <summary>
    /// Each child yields a set of exactly three colors: longer lists are cut and shorter ones leave
    /// the rest default. A set is created before parsing, so a child with an empty list is
    /// overwritten by the next child at the same index.
    /// </summary>
    void Read_Color_Sets(XmlElement Element, ref Colors[] _array, string _st)
    {
        int _csize = 0;
        XmlElement _data = Element[_st];
        if (_data == null) return;
        foreach (XmlElement _s in _data.ChildNodes)
        {
            if (_s.GetAttribute("Length") != "")
            {
                int _ss;
                if (int.TryParse(_s.GetAttribute("Length"), out _ss))
                {
                    _csize = _ss;
                    break;
                }
            }
        }

        int _num = 0;
        _array = new Colors[_csize];

        foreach (XmlElement _s in _data.ChildNodes)
        {
            if (_csize > 0 && _csize > _num)
            {
                _array[_num] = new Colors();
                _array[_num]._name = _st + "_" + _num;
                _array[_num]._clr = new Color[3];
                Color[] _out;
                Inverter_Color(_s, _st + "_" + _num, out _out);
                if (_out != null && _out.Length > 0)
                {
                    for (int _i = 0; _i < _out.Length && _i < 3; _i++) _array[_num]._clr[_i] = _out[_i];
                    _num += 1;
                }
            }
        }
    }
}


/// <summary>
/// Encrypt turns UTF-8 text into Base64 Rijndael ciphertext, and Decrypt reverses it. Both must
/// keep the same key bytes, ECB mode and PKCS7 padding, or files written earlier no longer decrypt.
/// </summary>
public class EnDe
{
    public static string Encrypt(string toEncrypt)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes("YOUR_32_BYTE_KEY_HERE_0123456789");

        byte[] toEncryptArr = Encoding.UTF8.GetBytes(toEncrypt);

        var rDel = new System.Security.Cryptography.RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
        rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

        System.Security.Cryptography.ICryptoTransform cTrans = rDel.CreateEncryptor();

        byte[] resultArr = cTrans.TransformFinalBlock(toEncryptArr, 0, toEncryptArr.Length);

        return System.Convert.ToBase64String(resultArr, 0, resultArr.Length);
    }
    public static string Decrypt(string toDecrypt)
    {
        byte[] keyArray = Encoding.UTF8.GetBytes("YOUR_32_BYTE_KEY_HERE_0123456789");

        byte[] toEncryptArr = System.Convert.FromBase64String(toDecrypt);

        var rDel = new System.Security.Cryptography.RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = System.Security.Cryptography.CipherMode.ECB;
        rDel.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

        System.Security.Cryptography.ICryptoTransform cTrans = rDel.CreateDecryptor();

        // TransformFinalBlock throws a CryptographicException when the padding does not check out,
        // as with a different key.
        byte[] resultArr = cTrans.TransformFinalBlock(toEncryptArr, 0, toEncryptArr.Length);

        return Encoding.UTF8.GetString(resultArr);
    }
}
