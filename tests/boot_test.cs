using System.IO;
using UnityEngine;
using Xunit;

public class boot_test
{
	// job 1: boot reads the item data, positions, colours, languages and strings
	[Fact]
	public void Boot_Reads_Data()
	{
		using(new temp())
		{
			GameObject _g = new GameObject("database");
			_g.SetActive(false);
			database _db = _g.AddComponent<database>();
			_db.ast_vec = new TextAsset(File.ReadAllText("Data/vector.xml"));
			_db.ast_clr = new TextAsset(File.ReadAllText("Data/color.xml"));
			_g.SetActive(true);
			Loop.Frame(1 / 60f);
			Assert.Equal(9, _db.i_clt.Length);
			Assert.Equal(12, _db.i_itm.Length);
			Assert.Equal(9, _db.v_pose.Length);
			Assert.Equal(9, _db.v_man.Length);
			Assert.Equal(16, _db.s_clrs[1]._clr.Length);
			Assert.Equal(9, _db.s_clrc.Length);
			Assert.Equal(new[] { "English", "Korean" }, _db._lng);
			foreach(Strings _s in _db._str){Assert.NotEmpty(_s._str);}
			Assert.Equal("Energy -50", _db.Text_Load(20, 2, "50"));
		}
	}
}
