/*
 * Starts the scene once without a new game and checks what boot leaves behind: the loaded data
 * tables and sprite sets, the default settings, the screen and the camera, music that starts only
 * after a second, and the title shown over hidden game panels. It then removes the English
 * language file and reloads the strings to show that texts come back empty.
 */
using UnityEngine;
using Xunit;

public class boot_test
{
	// data, sprite sets, settings defaults, strings, resolution, music after 1 s; the title shown, the game hidden
	[Fact]
	public void Boot()
	{
		using(play _p = new play(false))
		{
			database _db = _p._db;
			Assert.Equal(9, _db.i_clt.Length);
			Assert.Equal(12, _db.i_itm.Length);
			Assert.Equal(9, _db.v_pose.Length);
			Assert.Equal(9, _db.v_man.Length);
			Assert.Equal(16, _db.s_clrs[1]._clr.Length);
			Assert.Equal(9, _db.s_clrc.Length);
			Assert.Equal(new[] { "English", "Korean" }, _db._lng);
			foreach(Strings _s in _db._str){Assert.NotEmpty(_s._str);}
			Assert.Equal("Energy -50", _db.Text_Load(20, 2, "50"));
			Assert.Equal(new[] { 9, 19, 18, 9 }, new[] { _db.s_base.Length, _db.s_face.Length, _db.s_man.Length, _db.s_clth.Length });
			Assert.Equal("b00_base_1_5", _db.s_base[1]._spr[5].name);
			// The defaults are in this order: effect volume, music volume, language index,
			// resolution setting and full screen flag.
			Assert.Equal(new object[] { 0.5f, 0.5f, 0, 3, 1 }, new object[] { _db._set._sfx, _db._set._msc, _db._set._lng, _db._set._res, _db._set._ful });
			Assert.Equal(1920, Screen.width);
			Assert.Equal(1f, _db._camera.rect.width, 3);
			Assert.False(_db.p_msc.isPlaying);
			_p.Key("wait 1");
			Assert.True(_db.p_msc.isPlaying);
			Assert.True(_db.o_ttl.gameObject.activeSelf);
			Assert.False(_db.o_obj.activeSelf || _db.o_tot.gameObject.activeSelf || _db.o_stt.gameObject.activeSelf);
			// no language file: texts are empty
			System.IO.File.Delete("Data/English.Xml");
			_db.Load_String();
			Assert.Equal("", _db.Text_Load(0, 2, "5"));
		}
	}
}
