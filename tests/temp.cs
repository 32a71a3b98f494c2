/*
 * Gives each test its own working folder: a uniquely named temp folder with Data, optionally
 * filled from the project's Data, made current, with Loop cleared. Dispose restores the old
 * directory and deletes the folder.
 */
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// a temporary working folder with a copy of Data/, and an empty engine
public class temp : IDisposable
{
	string _old, _dir;

	public temp(bool _data = true)
	{
		_old = Directory.GetCurrentDirectory();
		_dir = Path.Combine(Path.GetTempPath(), "game_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(_dir, "Data"));
		if(_data)
		{
			foreach(string _f in Directory.GetFiles(Path.Combine(Root(), "Data")))
			{
				File.Copy(_f, Path.Combine(_dir, "Data", Path.GetFileName(_f)));
			}
		}
		Directory.SetCurrentDirectory(_dir);
		Loop.Clear();
	}
	public static string Root()
	{
		string _d = AppContext.BaseDirectory;
		// Climbs from the test binary folder to the first ancestor holding src.
		while(!Directory.Exists(Path.Combine(_d, "src"))){_d = Path.GetDirectoryName(_d);}
		return _d;
	}
	public void Dispose()
	{
		Directory.SetCurrentDirectory(_old);
		Directory.Delete(_dir, true);
	}
}
