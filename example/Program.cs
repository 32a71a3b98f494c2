using UnityEngine;

public static class program
{
	public static void Main(string[] args)
	{
		// record NAME: Data/NAME.xml into the encrypted Data/_NAME.xml
		if(args.Length == 2 && args[0] == "record")
		{
			GameObject _g = new GameObject("encoder");
			_g.SetActive(false);
			encoder _en = _g.AddComponent<encoder>();
			_en.database = _g.AddComponent<database>();
			_en.Record_Each(args[1]);
			return;
		}
	}
}
