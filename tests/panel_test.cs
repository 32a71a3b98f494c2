using UnityEngine;
using Xunit;

public class panel_test
{
	// the status panel shows every stat, the hit chance and the date; C toggles its detail
	[Fact]
	public void Status()
	{
		using(play _p = new play())
		{
			_p._db._bas.d_gld = 12345;
			_p.Key("wait 0.1");
			string[] _t = System.Array.ConvertAll(_p._db.o_stt.t_sta, t => t.text);
			Assert.Equal(new[] { "12,345C", "100", "100", "100", "0", "0", "0", "0", "0", "20C", "74%", "JAN / 1", "100" }, _t);
			Assert.False(_p._db.o_stt.o_stt.activeSelf);
			_p.Key("c");
			Assert.True(_p._db.o_stt.o_stt.activeSelf && !_p._db.o_stt.o_sho.activeSelf);
			_p.Key("c");
			Assert.False(_p._db.o_stt.o_stt.activeSelf);
		}
	}

	// up to five notices stacked 40 px apart, each gone after 3 s
	[Fact]
	public void Notices()
	{
		using(play _p = new play())
		{
			for(int i=0; i<6; i++){_p._db.Notice_On(20, i.ToString());}
			_p.Key("wait 0.1");
			Assert.Equal("Energy -0|Energy -1|Energy -2|Energy -3|Energy -4|", _p.Notices());
			Assert.Equal(new Vector2(0, 98), _p._db.o_ntc._objs[0]._rect.anchoredPosition);
			Assert.Equal(new Vector2(0, -62), _p._db.o_ntc._objs[4]._rect.anchoredPosition);
			Assert.Equal("Energy -4", _p._db.o_ntc._objs[0]._txt.text);
			_p.Key("wait 3");
			Assert.Equal("", _p.Notices());
		}
	}

	// effects at the effect volume, one per 0.02 s on free sources; music loops
	[Fact]
	public void Sounds()
	{
		using(play _p = new play())
		{
			AudioSource.played.Clear();
			_p._db.Play_Sfx(3);
			_p._db.Play_Sfx(4);
			Assert.Equal(new[] { "sfx3" }, AudioSource.played);
			Assert.Equal(0.5f, _p._db.p_sfx[0].volume);
			_p.Key("wait 0.04");
			_p._db.Play_Sfx(4);
			Assert.True(_p._db.p_sfx[0].isPlaying && _p._db.p_sfx[1].isPlaying);
			Assert.Equal("sfx4", _p._db.p_sfx[1].clip.name);
			Assert.True(_p._db.p_msc.loop);
			_p.Key("wait 61");
			Assert.True(_p._db.p_msc.isPlaying);
		}
	}
}
