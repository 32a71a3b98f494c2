using Xunit;

public class place_test
{
	// the shower costs 10 energy and cleans to the maximum; refused below 10 energy
	[Fact]
	public void Shower()
	{
		using(play _p = new play())
		{
			_p.Key("hold right 4");
			Assert.Equal("Shower", _p.tot.t_sub.text);
			_p._db._bas.d_eng = 9;
			_p.Key("z");
			Assert.Equal("Not enough energy.|", _p.Notices());
			_p._db._bas.d_eng = 100;
			_p._db._bas.d_cln = 30;
			_p.Key("z");
			_p.Key("wait 1");
			Assert.Equal(new[] { 90, 100 }, new[] { _p._db._bas.d_eng, _p._db._bas.d_cln });
			Assert.EndsWith("Energy -10|All clean.|", _p.Notices());
		}
	}

	// training takes 50 energy and 100 coins for +5; refused with the right notice
	[Fact]
	public void Training()
	{
		using(play _p = new play())
		{
			_p.Key("hold left 6.5");
			Assert.Equal("Train stamina", _p.tot.t_sub.text);
			_p._db._bas.d_gld = 99;
			_p.Key("z");
			Assert.Equal("Not enough coins.|", _p.Notices());
			_p._db._bas.d_gld = 200;
			_p._db._bas.d_eng = 49;
			_p.Key("z");
			Assert.EndsWith("Not enough energy.|", _p.Notices());
			_p._db._bas.d_eng = 100;
			_p.Key("z");
			Assert.Equal(new[] { 5, 5, 50, 100 }, new[] { _p._db._bas.s_reg, _p._db._bas.d_reg, _p._db._bas.d_eng, _p._db._bas.d_gld });
			Assert.EndsWith("Energy -50|Stamina went up.|", _p.Notices());
		}
	}

	// a note spot shows its text until X
	[Fact]
	public void Note()
	{
		using(play _p = new play())
		{
			_p.Key("hold left 2.5");
			_p.Key("z");
			Assert.True(_p.Box(9) && _p._db._pause);
			Assert.Equal(_p._db.Text_Load(0, 3), _p.tot.t_not.text);
			Assert.StartsWith("Rent", _p.tot.t_not.text);
			_p.Key("x");
			Assert.False(_p.Box(9) || _p._db._pause);
		}
	}
}
