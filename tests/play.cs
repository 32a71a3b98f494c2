using IDisposable = System.IDisposable;
using UnityEngine;
using Xunit;

// the scene in a temporary folder, started as the host starts it; keys typed as the host types them
public class play : IDisposable
{
	temp _tmp = new temp();
	public database _db;

	public play(bool _new = true)
	{
		Random.InitState(1);
		Boot();
		if(_new){Key("z"); Key("wait 2");}
	}
	// the program started again in the same folder
	public void Boot()
	{
		Loop.Clear();
		_db = scene.Build();
		host.Wait(0.2f);
	}
	public void Key(string _l){Assert.True(host.Run(_l));}
	public void Dispose(){_tmp.Dispose();}

	public tout tot{get{return _db.o_tot;}}
	public Vector3 pos{get{return _db.o_ply.transform.position;}}
	public bool Box(int _n){return tot.o_box[_n].activeSelf;}
	public string Notices()
	{
		string _s = "";
		foreach(Transform _t in _db.o_ntc.transform){if(_t.gameObject.activeSelf){_s += _t.GetComponent<UnityEngine.UI.Text>().text + "|";}}
		return _s;
	}
	// a passer-by standing at the player
	public active Passer()
	{
		active _a = null;
		foreach(Transform _t in tot.o_act._parents){if(!_t.GetComponent<active>()._end){_a = _t.GetComponent<active>();}}
		_a._speed = 0;
		_a.transform.position = pos + new Vector3(0.5f, 0, 0);
		host.Wait(0.1f);
		return _a;
	}
	// a pitch whose roll is _v
	public void Pitch(int _v)
	{
		Key("z");
		Key("wait 1.1");
		Roll(_v);
		Key("wait 0.15");
	}
	// the next Random.Range(0, 100) gives _v
	public static void Roll(int _v)
	{
		for(int s=0; ; s++)
		{
			Random.InitState(s);
			if(Random.Range(0, 100) != _v){continue;}
			Random.InitState(s);
			return;
		}
	}
}
