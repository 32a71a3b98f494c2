/*
 * Tests for the shop screens. Each test builds a fresh play session in a using block and steers it
 * with Key strings for presses, holds, waits, mouse moves and the wheel. It then checks state on
 * _db, its _bas fields, and the text from Notices. Hold durations decide which door the player
 * reaches before z opens it. Notices gathers messages that end in |, so a test compares the whole
 * string while there is one message and uses EndsWith once more pile up.
 */
using UnityEngine;
using Xunit;

public class shop_test
{
	/// <summary>
	/// Returns the store_item on the i-th row under the list parent s_par, so a test can read that
	/// row's check or empty marker by index.
	/// </summary>
	static store_item Slot(play _p, int i){return _p._db.o_str.s_par.GetChild(i).GetComponent<store_item>();}
	// up to the street and right to the item shop, then open it
	static void Item_Shop_On(play _p)
	{
		_p.Key("hold left 4.5");
		_p.Key("up");
		_p.Key("wait 1.5");
		_p.Key("hold right 6");
		_p.Key("z");
	}

	// the clothes shop: arrows, confirm, buy; refused when owned or too dear
	[Fact]
	public void Clothes_Shop()
	{
		using(play _p = new play())
		{
			_p.Key("hold right 6");
			_p.Key("z");
			Assert.Equal("Clothes shop", _p._db.o_str.t_nam.text);
			Assert.True(_p._db._pause);
			_p.Key("z");
			// Row 0 is refused because it is owned from the start, and as the first notice it is
			// matched whole.
			Assert.Equal("Already owned.|", _p.Notices());
			_p.Key("right");
			// Right moves the selection to row 1, which the row's check marker shows.
			Assert.True(Slot(_p, 1).o_chk.activeSelf);
			_p.Key("z");
			Assert.Equal("Buy this?", _p._db.o_str.o_not.t_com.text);
			_p.Key("z");
			// A new session starts with 200 coins, as Item_Shop shows, so 50 left means the
			// tracksuit cost 150.
			Assert.Equal(50, _p._db._bas.d_gld);
			Assert.Equal(1, _p._db._bas.h_clt[1]);
			Assert.EndsWith("Bought Tracksuit.|", _p.Notices());
			Assert.True(Slot(_p, 1).o_emp.activeSelf);
			_p.Key("down");
			_p.Key("z");
			// With 50 coins left, the next row down is too dear.
			Assert.EndsWith("Not enough coins.|", _p.Notices());
			_p.Key("x");
			// x closes the shop and lifts the pause together.
			Assert.False(_p._db.o_str.gameObject.activeSelf || _p._db._pause);
		}
	}

	// the wardrobe wears an owned outfit in one of 3 colours: look reloaded, bonuses applied
	[Fact]
	public void Wardrobe()
	{
		using(play _p = new play())
		{
			// Outfit 1 is marked owned directly, with no purchase.
			_p._db._bas.h_clt[1] = 1;
			_p.Key("hold right 10");
			_p.Key("z");
			Assert.Equal("Wardrobe", _p._db.o_str.t_nam.text);
			_p.Key("right");
			_p.Key("z");
			Assert.Equal("Choose a colour.", _p._db.o_str.o_not.t_com.text);
			_p.Key("up");
			_p.Key("z");
			// In order, this checks the worn outfit i_clt, the colour c_clt, and h_clt for outfits
			// 1 and 0. Wearing outfit 1 moves its h_clt entry from 1 to 3.
			Assert.Equal(new[] { 1, 1, 3, 1 }, new[] { _p._db._bas.i_clt, _p._db._bas.c_clt, _p._db._bas.h_clt[1], _p._db._bas.h_clt[0] });
			Assert.Equal(3, _p._db._bas.d_str);
			Assert.False(_p._db.o_str.gameObject.activeSelf);
			Assert.Equal(_p._db.s_clrc[1]._clr[1], _p._db.o_ply._prt.clth.color);
			Assert.StartsWith("clth_1_0_", _p._db.o_ply._prt.clth.sprite.name);
			Assert.EndsWith("Tracksuit equipped.|", _p.Notices());
		}
	}

	// the item bag toggles an owned equippable item, and its effect applies
	[Fact]
	public void Item_Bag()
	{
		using(play _p = new play())
		{
			// 500 coins cover the row 3 item, which costs exactly 500 in Item_Shop.
			_p._db._bas.d_gld = 500;
			Item_Shop_On(_p);
			_p.Key("down"); _p.Key("down"); _p.Key("down");
			// The first z opens the dialog, the second buys, and x closes the shop.
			_p.Key("z"); _p.Key("z"); _p.Key("x");
			Assert.Equal(1, _p._db._bas.h_itm[6]);
			_p.Key("hold left 4");
			_p.Key("up");
			_p.Key("wait 1.5");
			_p.Key("hold right 13.5");
			_p.Key("z");
			Assert.Equal("Item bag", _p._db.o_str.t_nam.text);
			_p.Key("z");
			Assert.Equal("Not owned.|", _p.Notices());
			_p.Key("down"); _p.Key("down"); _p.Key("down");
			_p.Key("z");
			// h_itm[6] reads 1 when owned and 2 when worn. The charm scales d_per by 1.1, so 74
			// becomes 81.4, compared to 3 decimals.
			Assert.Equal(2, _p._db._bas.h_itm[6]);
			Assert.Equal(74 * 1.1f, _p._db._bas.d_per, 3);
			Assert.EndsWith("Lucky charm equipped.|", _p.Notices());
			_p.Key("z");
			Assert.Equal(1, _p._db._bas.h_itm[6]);
			Assert.Equal(74, _p._db._bas.d_per);
			Assert.EndsWith("Lucky charm taken off.|", _p.Notices());
		}
	}

	// the item shop: a count item in steps of 5 at a scaled price, an equippable item once; refused when too dear or owned
	[Fact]
	public void Item_Shop()
	{
		using(play _p = new play())
		{
			Item_Shop_On(_p);
			Assert.Equal("Item shop", _p._db.o_str.t_nam.text);
			_p.Key("z");
			_p.Key("up");
			// Up steps the quantity and the price line reads 20C.
			Assert.Equal("20C", _p._db.o_str.o_not.t_coi.text);
			_p.Key("z");
			// 200 starting coins minus 20 leave 180, and the count item h_itm[0] reaches 10.
			Assert.Equal(new[] { 180, 10 }, new[] { _p._db._bas.d_gld, _p._db._bas.h_itm[0] });
			Assert.EndsWith("Bought Receipt.|", _p.Notices());
			_p._db._bas.d_gld = 15;
			_p.Key("z");
			_p.Key("up");
			_p.Key("z");
			Assert.EndsWith("Not enough coins.|", _p.Notices());
			// 15 coins are short of 20, so gold and count stay the same and the dialog stays open
			// until x.
			Assert.Equal(new[] { 15, 10 }, new[] { _p._db._bas.d_gld, _p._db._bas.h_itm[0] });
			Assert.True(_p._db.o_str.o_not.gameObject.activeSelf);
			_p.Key("x");
			_p._db._bas.d_gld = 500;
			_p.Key("down"); _p.Key("down"); _p.Key("down");
			_p.Key("z");
			// The equippable row's dialog hides the quantity controls o_set.
			Assert.False(_p._db.o_str.o_not.o_set.activeSelf);
			_p.Key("z");
			Assert.Equal(new[] { 0, 1 }, new[] { _p._db._bas.d_gld, _p._db._bas.h_itm[6] });
			_p._db._bas.d_gld = 500;
			_p.Key("z");
			Assert.EndsWith("Already owned.|", _p.Notices());
			// An owned equippable row is refused before any dialog opens, even with coins
			// restored.
			Assert.False(_p._db.o_str.o_not.gameObject.activeSelf);
		}
	}

	// the salon cycles four parts, 200 coins a changed part; applied, or refused when short
	[Fact]
	public void Salon()
	{
		using(play _p = new play())
		{
			_p.Key("hold right 12");
			_p.Key("z");
			Assert.True(_p._db.o_sln.gameObject.activeSelf);
			_p.Key("right");
			_p.Key("down");
			_p.Key("left");
			// Right, down and left change two of the four parts, so the price is 2 × 200 = 400C.
			Assert.Equal("400C", _p._db.o_sln.t_pri.text);
			Assert.Equal(_p._db.s_clrs[1]._clr[15], _p._db.o_sln.i_typ[1].color);
			_p._db._bas.d_gld = 399;
			_p.Key("z");
			Assert.Equal("Not enough coins.|", _p.Notices());
			_p._db._bas.d_gld = 400;
			_p.Key("z");
			Assert.Equal(new[] { 1, 15, 0 }, new[] { _p._db._bas.i_har, _p._db._bas.c_har, _p._db._bas.d_gld });
			// Once applied, the chosen look matches the current one, so the price drops to 0C.
			Assert.Equal("0C", _p._db.o_sln.t_pri.text);
			Assert.EndsWith("New look applied.|", _p.Notices());
			Assert.Equal(_p._db.s_clrs[1]._clr[15], _p._db.o_ply._prt.hair.color);
		}
	}

	// the shop list scrolls with the selection and with the mouse wheel over it
	[Fact]
	public void Scroll()
	{
		using(play _p = new play())
		{
			_p.Key("hold right 6");
			_p.Key("z");
			scroll _scr = _p._db.o_str._scr;
			_p.Key("down"); _p.Key("down");
			// The first two moves down stay in view, and each further row shifts the list by 66.
			Assert.Equal(0, _scr.move_obj.anchoredPosition.y);
			_p.Key("down");
			Assert.Equal(66, _scr.move_obj.anchoredPosition.y, 2);
			_p.Key("down");
			Assert.Equal(132, _scr.move_obj.anchoredPosition.y, 2);
			_p.Key("mouse 960 540");
			_p.Key("wheel 0.1");
			// Wheel 0.1 over the list moves it back by 11.88 × 132 / 79.2 = 19.8, to 112.2.
			Assert.Equal(132 - 11.88f * 132 / 79.2f, _scr.move_obj.anchoredPosition.y, 2);
			_p.Key("mouse 10 10");
			_p.Key("wheel 0.1");
			// At 10,10 the same wheel leaves the list at 112.2.
			Assert.Equal(132 - 11.88f * 132 / 79.2f, _scr.move_obj.anchoredPosition.y, 2);
			// a horizontal bar resets to its right end
			_scr.b_x = true;
			_scr.b_y = false;
			_scr.s_count = 20;
			_scr.rc_bar.sizeDelta = new Vector2(198, 12);
			_scr.Scroll_Reset();
			// For 20 items on a 198-wide bar: 99 − 0.5 × 416 / 66 / 20 × 198 = 99 − 31.2 = 67.8.
			Assert.Equal(99 - 0.5f * 416 / 66 / 20 * 198, _scr.rc_scroll.anchoredPosition.x, 2);
		}
	}
}
