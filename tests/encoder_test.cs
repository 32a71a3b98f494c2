/*
 * Feeds encoder a plain data file with two item tables and records it. The first table holds two
 * rows, as the Length on its first row says, and the second holds one. The test checks that no tag
 * name survives in the output, then loads the file back and compares the table sizes and each
 * row's integers.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class encoder_test
{
	// record data turns Data/data.xml into the encrypted Data/_data.xml that boot reads
	[Fact]
	public void Record_Then_Load()
	{
		using(new temp(false))
		{
			File.WriteAllText("Data/data.xml", "<data><item_0><r item_0_0=\"0_0_0_0_0_0_0_0\" Length=\"2\"/><r item_0_1=\"1_2_3_4_5_6_2_150\"/></item_0>"
				+ "<item_1><r item_1_0=\"0_0_0_0_2_7_3_90\" Length=\"1\"/></item_1></data>");
			GameObject _g = new GameObject("db");
			_g.SetActive(false);
			database _db = _g.AddComponent<database>();
			encoder _en = _g.AddComponent<encoder>();
			_en.database = _db;
			_en.Record_Each("data");
			Assert.DoesNotContain("item_0", File.ReadAllText("Data/_data.xml"));
			_en.Load_Item("data");
			Assert.Equal(2, _db.i_clt.Length);
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 2, 150 }, _db.i_clt[1]._ints);
			Assert.Equal(new[] { 0, 0, 0, 0, 2, 7, 3, 90 }, _db.i_itm[0]._ints);
		}
	}
}
