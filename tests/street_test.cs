using UnityEngine;
using Xunit;

public class street_test
{
	// left/right walk (shift 1.5x), frames and footsteps, blockers; the camera follows
	[Fact]
	public void Walk()
	{
		using(play _p = new play())
		{
			Input.Press(KeyCode.LeftArrow);
			_p.Key("wait 1.6");
			Assert.Equal("b00_base_0_4", _p._db.o_ply._prt.body.sprite.name);
			Input.Release(KeyCode.LeftArrow);
			_p.Key("wait 0.1");
			Assert.Equal(25.8f, _p.pos.x, 1);
			Assert.Contains("sfx6", AudioSource.played);
			_p.Key("hold shift+right 1");
			Assert.Equal(28.8f, _p.pos.x, 1);
			Assert.Equal(new Vector3(_p.pos.x, -11, -10), _p._db._camera.transform.position);
			_p.Key("hold left 20");
			Assert.InRange(_p.pos.x, 4.9f, 5.1f);
		}
	}

	// passers-by spawn at either end, walk, leave past the ends; one in reach registers with the tout
	[Fact]
	public void Street()
	{
		using(play _p = new play())
		{
			Transform _st = _p.tot.o_act._parents;
			active _a = _st.GetChild(0).GetComponent<active>();
			float _x = _a.transform.position.x;
			_p.Key("wait 6.1");
			Assert.NotEqual(_x, _a.transform.position.x);
			Assert.True(_st.childCount > 10);
			float _e = _st.GetChild(10).transform.position.x;
			Assert.True(_e < -60 || _e > 80);
			_a.transform.position = new Vector3(104, -1.75f, 0);
			_p.Key("wait 0.1");
			Assert.True(_a == null);
			_p.Passer();
			Assert.True(_p.Box(2));
		}
	}

	// a pitch costs energy, waits 1.2 s, then wins or loses by the roll; refused when energy is low
	[Fact]
	public void Pitch()
	{
		using(play _p = new play())
		{
			_p.Passer();
			_p.Key("z");
			Assert.True(_p.Box(3) && _p._db._pause);
			_p.Key("wait 1.1");
			play.Roll(0);
			_p.Key("wait 0.15");
			Assert.True(_p.Box(0));
			Assert.Equal(92, _p._db._bas.d_eng);
			Assert.Contains(_p.tot.t_var[0].text, new[] { "Regular", "Good", "Best" });
			Assert.Matches("^[0-9]+C$", _p.tot.t_var[1].text);
			_p.Key("x");
			active _a = _p.Passer();
			_p.Pitch(99);
			Assert.True(_p.Box(1));
			Assert.True(_a._end);
			_p.Key("x");
			_p._db._bas.d_eng = 7;
			_p.Passer();
			_p.Key("z");
			Assert.False(_p.Box(3));
			Assert.Equal("Not enough energy.|", _p.Notices());
		}
	}

	// confirm, the customer follows; at the deal place Z plays the pose scene, which settles the deal by itself
	[Fact]
	public void Deal()
	{
		using(play _p = new play())
		{
			_p.Key("hold right 13");
			active _a = _p.Passer();
			_p.Pitch(0);
			int _gld = int.Parse(_p.tot.t_var[1].text.TrimEnd('C')), _eng = int.Parse(_p.tot.t_var[2].text);
			_p._db._bas.d_eng = _eng - 1;
			_p.Key("z");
			Assert.Equal("Not enough energy.|", _p.Notices());
			_p._db._bas.d_eng = 92;
			_p.Key("z");
			Assert.True(_p.tot._customer == _a && _a._follow);
			_p.Key("hold right 1");
			Assert.True(_p.Box(5));
			Assert.InRange(_a.transform.position.x, 53.5f, 56);
			_p.Key("z");
			Assert.True(_p._db.o_ply._pos >= 2 && _a._pos >= 2);
			_p.Key("wait 10");
			Assert.Equal(0, _p._db.o_ply._pos);
			Assert.Equal(200 + _gld, _p._db._bas.d_gld);
			Assert.Equal(new[] { 1, 92 - _eng }, new[] { _p._db._bas.d_exp, _p._db._bas.d_eng });
			Assert.True(_p._db._bas.d_cln < 100);
			Assert.Equal("Energy -" + _eng + "|+" + _gld + "C|", _p.Notices());
			Assert.True(_a._end && !_a._follow);
		}
	}

	// at the price spot up/down step the price by 5 within 10..120+charm, and the hit chance follows
	[Fact]
	public void Price()
	{
		using(play _p = new play())
		{
			_p.Key("hold left 4.5");
			_p.Key("up");
			_p.Key("wait 1");
			_p.Key("hold right 4");
			Assert.True(_p.Box(6));
			_p.Key("up");
			Assert.Equal("25C", _p.tot.t_pri.text);
			Assert.Equal(70, _p._db._bas.d_per);
			_p.Key("hold down 5");
			Assert.Equal(10, _p._db._bas.d_pri);
			_p.Key("hold up 15");
			Assert.Equal(120, _p._db._bas.d_pri);
			// a customer taken and sent away at the spot: the price box shows again
			_p.Passer();
			_p.Pitch(0);
			_p.Key("z");
			_p.Key("x");
			Assert.True(_p.Box(6));
		}
	}

	// Up at a door fades and moves the player, and the customer 0.5 s later
	[Fact]
	public void Door()
	{
		using(play _p = new play())
		{
			_p.Key("hold left 4.5");
			active _a = _p.Passer();
			_p.tot._customer = _a;
			_a._follow = true;
			Assert.True(_p.Box(7));
			_p.Key("up");
			Assert.True(_p._db.o_fad.gameObject.activeSelf);
			_p.Key("wait 0.3");
			Assert.Equal(new Vector3(22, -1.75f, 0), _p.pos);
			Assert.NotEqual(22, _a.transform.position.x);
			_p.Key("wait 0.2");
			Assert.Equal(22, _a.transform.position.x);
			_p.Key("wait 1");
			Assert.Equal(1, _p._db._camera.transform.position.y);
		}
	}
}
