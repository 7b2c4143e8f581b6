using UnityEngine;
using Xunit;
using static ItemTests;

public class PubTests
{
	// drawer 108 tapped open: its card giver tells about the wallet and gives it, once.
	[Fact]
	public void OpenedDrawerGivesTheWallet()
	{
		Game.New(); Game.Load(3);
		Game.Do("tap Drawer108", "wait 2.5");
		Assert.Equal("open", Anim("Drawer108"));
		Assert.True(Game.Shown("RequesterInfoOK"));
		Assert.Equal(T("MSG_GET_WALLET"), Game.Text("RequesterInfoOK/Label-Info"));
		Assert.True(On("FS108Wallet"));
		Game.Do("press Button-OK");
		Take("FS108Wallet");
		// The drawer is closed and opened again; the wallet, once taken, must not return.
		Game.Do("tap Drawer108", "wait 1", "tap Drawer108", "wait 3");
		Assert.False(On("FS108Wallet"));
		Game.NoErrors();
	}

	// the poker player asks for money, deals for FSMoney, offers a new card, wins and gives the gold card, remembered.
	[Fact]
	public void PokerForMoneyGivesTheGoldCard()
	{
		Game.New(); Game.Load(3);
		Game.Do("tap PokerMan");
		Assert.Equal(T("MSG_POKER1"), Game.Text("PopupMessage/Label"));
		Take("FSMoney");
		Game.Do("drop FSMoney PokerMan", "wait 3");
		Assert.True(On("Card4") && On("Card5"));
		// Card5 must end within 0.1 of its place.
		Assert.True(Vector3.Distance(Game.Find("Card5").transform.position, Game.Find("Card5Place").transform.position) < 0.1f);
		Assert.Equal(T("MSG_POKER_NEWCARD"), Game.Text("RequesterYesNo/Label-Info"));
		Game.Do("press Button-Yes", "wait 3");
		Assert.True(On("YesMy10") && On("YesMans10") && On("YesMans8"));
		Assert.False(On("NoMans6"));
		Assert.Equal(T("MSG_POKER2"), Game.Text("PopupMessage/Label"));
		Game.Do("wait 1");
		Assert.True(On("PRGoldCard"));
		// The poker win brings no WineBottle; the barman gives it in the next test.
		Assert.False(On("WineBottle"));
		Game.Load(3);
		Assert.True(On("PRGoldCard"));
		Assert.Equal(1, PlayerPrefs.GetInt("GoldCardGived"));
		Game.NoErrors();
	}

	// the man at the bar trades the tool for glasses and money, the barman wine for money and shows his bottles; the guard wants the gold card.
	[Fact]
	public void BarPeopleTradeAndTheGuardWantsTheGoldCard()
	{
		Game.New(); Game.Load(3);
		Take("UnbrakoTool");
		Game.Do("drop UnbrakoTool ManInBar", "wait 1");
		Assert.True(On("Glasses") && On("BarMoney"));
		Assert.False(On("ManInBar"));
		Game.Do("tap PoolBarman");
		Assert.True(On("ComponentsBottles"));
		Take("BarMoney");
		Game.Do("drop BarMoney PoolBarman");
		Assert.True(On("WineBottle"));
		Game.Do("tap Receptionist");
		Assert.Equal(T("MSG_RECEPTION"), Game.Text("PopupMessage/Label"));
		Game.Do("tap BarCounter");
		Assert.True(Game.Logged("Sound: LockedSound"));
		// Sent straight to the counter with the item's name as argument, without a drag.
		Game.Find("BarCounter").SendMessage("OnOpen", "Item_BarMoney"); // as an item dropped on it
		Game.Do("wait 1");
		Assert.Equal("open", Anim("BarCounter"));
		Assert.Equal(1, PlayerPrefs.GetInt("BarCounterPubLOCK"));
		Game.Do("tap DiscoGuard");
		Assert.Equal(T("MSG_DISCO"), Game.Text("PopupMessage/Label"));
		Assert.Null(Anim("DiscoDoor"));
		// The key is set directly instead of playing poker. The reload makes the room read it.
		PlayerPrefs.SetInt("GoldCardGived", 1); // won at poker
		Game.Load(3);
		Assert.False(On("ManInBar"));
		Take("PRGoldCard");
		Game.Do("drop PRGoldCard DiscoGuard", "wait 1");
		Assert.Equal("open", Anim("DiscoDoor"));
		Assert.True(On("Ruby"));
		Game.Load(3);
		Assert.Equal("open", Anim("DiscoDoor"));
		Game.Do("tap DiscoGuard");
		// Once the door is open, the guard's popup text is empty.
		Assert.Equal("", Game.Text("PopupMessage/Label"));
		Game.NoErrors();
	}
}
