using Xunit;

public class rule_test
{
	// the date from the day count: a 365-day year, months of fixed length
	[Fact]
	public void Date()
	{
		using(play _p = new play(false))
		{
			int _m = 0, _d = 0;
			foreach(int[] _c in new[] { new[] { 0, 1, 1 }, new[] { 60, 3, 1 }, new[] { 365, 12, 31 }, new[] { 366, 1, 1 }, new[] { 400, 2, 4 } })
			{
				_p._db.Int_to_Date(ref _m, ref _d, _c[0]);
				Assert.Equal(new[] { _c[1], _c[2] }, new[] { _m, _d });
			}
			Assert.Equal("DEC", _p._db.Month_Out(12));
			Assert.Equal("JAN", _p._db.Month_Out(13));
		}
	}

	// ^d takes the value, whatever its length; text without it stays
	[Fact]
	public void Replace()
	{
		using(play _p = new play(false))
		{
			Assert.Equal("Energy -5", _p._db.Text_Load(20, 2, "5"));
			Assert.Equal("+1234C", _p._db.Text_Load(4, 2, "1234C"));
			Assert.Equal("Save to slot 2?", _p._db.Text_Load(39, 2, "2"));
			Assert.Equal("Done.", _p._db.Text_Load(19, 2, "7"));
			Assert.Equal("", _p._db.Text_Load(99, 2));
		}
	}

	// Basic_Create: outfit bonuses, caps from strength and stamina, charm from experience and cleanliness, hit chance
	[Fact]
	public void Figures()
	{
		using(play _p = new play())
		{
			Basic _b = _p._db._bas;
			_b.s_str = 10;
			_b.i_clt = 4;
			_b.d_exp = 25;
			_b.d_cln = 200;
			_p._db.Basic_Create();
			Assert.Equal(new[] { 12, 2, 124, 102, 102 }, new[] { _b.d_str, _b.d_reg, _b.s_eng, _b.s_cln, _b.d_cln });
			Assert.Equal(26, _b.s_cha);
			Assert.Equal(90, _b.d_per);
			_b.d_cln = 0;
			_b.d_pri = 100;
			_p._db.Basic_Create();
			Assert.Equal(17, _b.s_cha);
			Assert.Equal(27, _b.d_per);
		}
	}

	// shop prices fall with intelligence; the salon charges only the parts that differ and wraps each range
	[Fact]
	public void Prices()
	{
		using(play _p = new play())
		{
			_p._db._bas.d_int = 50;
			_p.Key("hold right 6");
			_p.Key("z");
			Assert.Equal("135C", _p._db.o_str.s_par.GetChild(1).GetComponent<store_item>().t_cnt.text);
			_p.Key("x");
			_p.Key("hold right 6");
			_p.Key("z");
			_p.Key("left");
			Assert.Equal(9, _p._db.o_sln.i_typ[0].sprite == null ? -1 : int.Parse(_p._db.o_sln.i_typ[0].sprite.name.Substring(5)));
			_p.Key("right");
			Assert.Equal("0C", _p._db.o_sln.t_pri.text);
			_p.Key("down"); _p.Key("down");
			_p.Key("left");
			Assert.Equal(_p._db.s_clrs[0]._clr[7], _p._db.o_sln.i_skn.color);
			_p.Key("down");
			_p.Key("right");
			Assert.Equal("400C", _p._db.o_sln.t_pri.text);
		}
	}

	// places prompt by whether a customer follows: the deal place only with one, the shops only without
	[Fact]
	public void Prompts()
	{
		using(play _p = new play())
		{
			_p.Key("hold right 14");
			Assert.False(_p.Box(5));
			_p.Key("hold left 11");
			_p.Passer();
			_p.Pitch(0);
			_p.Key("z");
			_p.Key("hold right 1");
			Assert.False(_p.Box(8));
			_p.Key("hold left 2");
			Assert.False(_p.Box(8));
			_p.Key("hold right 12");
			Assert.True(_p.Box(5));
		}
	}

	// the pose scene runs its stages at 8 frames a second and ends by itself; item 5 skips part of them
	[Fact]
	public void Pose_Stages()
	{
		using(play _p = new play())
		{
			player _ply = _p._db.o_ply;
			_ply._pos = 2;
			_p.Key("wait 7");
			Assert.Equal(2, _ply._pos);
			Assert.InRange(_ply._seq, 6, 12);
			_p.Key("wait 1.5");
			Assert.Equal(0, _ply._pos);
			_p._db._bas.h_itm[5] = 2;
			_ply._pos = 2;
			_p.Key("wait 5.5");
			Assert.Equal(0, _ply._pos);
		}
	}
}

public class mend_test
{
	// an arrow on the title menu and on the save slots plays the move sound
	[Fact]
	public void Arrow_Sound()
	{
		using(play _p = new play(false))
		{
			UnityEngine.AudioSource.played.Clear();
			_p.Key("down");
			Assert.Contains("sfx2", UnityEngine.AudioSource.played);
			_p.Key("z");
			UnityEngine.AudioSource.played.Clear();
			_p.Key("down");
			Assert.Contains("sfx2", UnityEngine.AudioSource.played);
		}
	}

	// training a stat at 100 is refused and charges nothing
	[Fact]
	public void Training_At_Max()
	{
		using(play _p = new play())
		{
			_p._db._bas.s_reg = 100;
			_p.Key("hold left 6.5");
			_p.Key("z");
			Assert.Equal(new[] { 100, 100, 200 }, new[] { _p._db._bas.s_reg, _p._db._bas.d_eng, _p._db._bas.d_gld });
			Assert.Equal("Stamina is at its maximum.|", _p.Notices());
		}
	}

	// after a price step past the bound, the hit chance is that of the clamped price
	[Fact]
	public void Price_Clamp()
	{
		using(play _p = new play())
		{
			_p.Key("hold left 4.5");
			_p.Key("up");
			_p.Key("wait 1");
			_p.Key("hold right 4");
			_p._db._bas.d_pri = 10;
			_p.Key("down");
			Assert.Equal(10, _p._db._bas.d_pri);
			Assert.Equal(82, _p._db._bas.d_per);
		}
	}

	// a roll equal to the rate fails, so the chance is the one shown
	[Fact]
	public void Roll_At_Rate()
	{
		using(play _p = new play())
		{
			Assert.Equal(74, _p._db._bas.d_per);
			_p.Passer();
			_p.Pitch(74);
			Assert.True(_p.Box(1));
			Assert.False(_p.Box(0));
		}
	}
}
