using System.IO;
using Xunit;

public class save_test
{
	// sleep: the next day, energy back to its maximum, a notice
	[Fact]
	public void Sleep()
	{
		using(play _p = new play())
		{
			_p._db._bas.d_eng = 30;
			_p.Key("hold right 2");
			Assert.Equal("Sleep", _p.tot.t_sub.text);
			_p.Key("z");
			Assert.Equal(new[] { 2, 100 }, new[] { _p._db._bas.s_day, _p._db._bas.d_eng });
			Assert.Equal("JAN / 2", _p._db.o_stt.t_sta[11].text);
			Assert.Equal("Done.|", _p.Notices());
		}
	}

	// save: Z, caution, Z writes the slot, which then shows its coins and date
	[Fact]
	public void Save()
	{
		using(play _p = new play())
		{
			_p._db._bas.d_gld = 1234;
			_p._db._bas.s_day = 40;
			_p.Key("x"); _p.Key("z");
			Assert.Equal("COIN :  0C", _p._db.o_sav._subs[0].t_coi.text);
			_p.Key("z");
			Assert.Equal("Save to slot 1?", _p._db.o_ctn._detail.text);
			_p.Key("z");
			Assert.True(File.Exists("Data/Save/save_0"));
			Assert.Equal("Done.|", _p.Notices());
			_p.Key("z"); _p.Key("x");
			Assert.Equal("COIN :  1,234C", _p._db.o_sav._subs[0].t_coi.text);
			Assert.Equal("DATE :  FEB / 9", _p._db.o_sav._subs[0].t_dat.text);
		}
	}

	// continue: an empty slot is refused; Z, caution, Z loads the slot and enters the game
	[Fact]
	public void Continue()
	{
		using(play _p = new play())
		{
			_p._db._bas.d_gld = 1234;
			_p._db._bas.h_clt[3] = 1;
			_p.Key("x"); _p.Key("z"); _p.Key("z"); _p.Key("z");
			_p.Boot();
			_p.Key("down"); _p.Key("z");
			Assert.Equal("Load", _p._db.o_sav.t_name.text);
			_p.Key("down"); _p.Key("z");
			Assert.False(_p._db.o_ctn.gameObject.activeSelf);
			_p.Key("up"); _p.Key("z");
			Assert.Equal("Load slot 1?", _p._db.o_ctn._detail.text);
			_p.Key("z");
			_p.Key("wait 2");
			Assert.Equal(new[] { 1234, 1, 74 }, new[] { _p._db._bas.d_gld, _p._db._bas.h_clt[3], (int)_p._db._bas.d_per });
			Assert.False(_p._db.o_ttl.gameObject.activeSelf || _p._db.o_sav.gameObject.activeSelf);
			Assert.True(_p._db.o_obj.activeSelf && _p.tot.gameObject.activeSelf);
		}
	}
}
