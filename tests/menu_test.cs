using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class menu_test
{
	// New game resets the state, fades, then shows the street, player, tout and status
	[Fact]
	public void New_Game()
	{
		using(play _p = new play(false))
		{
			_p._db._bas.d_gld = 5;
			_p.Key("z");
			Assert.True(_p._db.o_fad.gameObject.activeSelf);
			_p.Key("wait 2");
			Assert.Equal(200, _p._db._bas.d_gld);
			Assert.False(_p._db.o_ttl.gameObject.activeSelf);
			Assert.True(_p._db.o_obj.activeSelf && _p.tot.gameObject.activeSelf && _p._db.o_stt.gameObject.activeSelf);
			Assert.Equal(new Vector3(29, -13.625f, 0), _p.pos);
			Assert.Equal(10, _p.tot.o_act._parents.childCount);
		}
	}

	// Quit asks first; X cancels, Z quits
	[Fact]
	public void Quit()
	{
		using(play _p = new play(false))
		{
			_p.Key("up");
			_p.Key("z");
			Assert.Equal("Quit the game?", _p._db.o_ctn._detail.text);
			_p.Key("x");
			Assert.False(_p._db.o_ctn.gameObject.activeSelf);
			Assert.False(Application.quit);
			_p.Key("z");
			_p.Key("z");
			Assert.True(Application.quit);
		}
	}

	// each setting steps, applies, is saved and read back at the next start
	[Fact]
	public void Settings()
	{
		using(play _p = new play(false))
		{
			_p.Key("down"); _p.Key("down"); _p.Key("z");
			Assert.True(_p._db.o_set.gameObject.activeSelf);
			_p.Key("right");
			Assert.Equal(0.6f, _p._db.p_sfx[0].volume);
			_p.Key("down"); _p.Key("left");
			Assert.Equal(0.4f, _p._db.p_msc.volume);
			_p.Key("down"); _p.Key("left");
			Assert.Equal("Korean", _p._db.o_set.varLng.text);
			Assert.Equal("새로 하기", _p._db.Text_Load(0, 0));
			_p.Key("down"); _p.Key("left");
			_p.Key("down"); _p.Key("right");
			Assert.Equal(960, Screen.width);
			Assert.False(Screen.fullScreen);
			_p.Key("x");
			Assert.False(_p._db.o_set.gameObject.activeSelf);
			_p.Boot();
			Assert.Equal(new object[] { 0.6f, 0.4f, 1, 2, 0 }, new object[] { _p._db._set._sfx, _p._db._set._msc, _p._db._set._lng, _p._db._set._res, _p._db._set._ful });
			Assert.Equal(540, Screen.height);
		}
	}

	// X opens and closes the pause menu; Title asks first, then goes back to the title
	[Fact]
	public void Pause_Menu()
	{
		using(play _p = new play())
		{
			_p.Key("x");
			Assert.True(_p.tot.o_opt.activeSelf && _p._db._pause);
			_p.Key("x");
			Assert.False(_p.tot.o_opt.activeSelf || _p._db._pause);
			_p.Key("x"); _p.Key("down"); _p.Key("down"); _p.Key("z");
			Assert.True(_p._db.o_set.gameObject.activeSelf);
			_p.Key("x"); _p.Key("up"); _p.Key("z");
			Assert.Equal("Back to the title?", _p._db.o_ctn._detail.text);
			_p.Key("z"); _p.Key("wait 2");
			Assert.True(_p._db.o_ttl.gameObject.activeSelf);
			Assert.False(_p._db.o_obj.activeSelf || _p.tot.gameObject.activeSelf || _p._db._pause);
		}
	}

	// text_load labels show the current language and follow a change
	[Fact]
	public void Labels()
	{
		using(play _p = new play(false))
		{
			Text _t = _p._db.o_ttl.transform.GetChild(0).GetChild(1).GetComponent<Text>();
			Assert.Equal("New game", _t.text);
			_p._db._set._lng = 1;
			_p._db.Load_String();
			_p.Key("wait 0.1");
			Assert.Equal("새로 하기", _t.text);
		}
	}
}
