/*
 * Tests the lobby's purchases by sending the lobby's own button messages to OutGameManager and its
 * windows, then checking Account, the saved NetLocalDB and the labels. AssertKept runs a body in
 * one launch, then Saved in a second launch on the same device. The body returns Saved(null) as a
 * summary string, and the second launch must produce the identical string, so a purchase kept only
 * in memory fails. Prices follow from the coin arithmetic: 1200 coins minus a 500 upgrade leaves
 * 700.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby shop: ability upgrades, boosters, characters, the pet draw, gift bags; each purchase kept over a restart.
public class ShopTests
{
	static GameObject Lobby
	{
		// GameObject.Find runs on every access, so the property returns whatever object bears that
		// name in the current scene.
		get { return GameObject.Find("OutGameManager"); }
	}

	// What the saved db holds of the shop, read again in a second launch on the same device.
	static string Saved(string device)
	{
		// A null device means the caller is already in the lobby. A device first starts a launch
		// and goes to the lobby.
		if (device != null)
			Play.ToLobby(device);
		NetLocalDB d = NetModuleLocal.db;
		// The summary is space-separated: coins, diamonds, upgrade level, count of item 1 (0 when
		// it is not held), characters, pets, and pets above level 1. The gift-bag states follow,
		// joined with no separator.
		return d.NumCoins + " " + d.NumDiamonds + " " + d.PointUpLevel + " " + (d.GetItem(1) == null ? 0 : d.GetItem(1).Count) + " "
			+ d.CharacterInven.Count + " " + d.CandymonInven.Count + " " + d.CandymonInven.FindAll(c => c.Level > 1).Count + " " + string.Join("", d.GiftBagsState);
	}

	static void AssertKept(string body)
	{
		string device = Launch.NewDevice();
		// The value returned is the body's own summary, taken at the end of the first launch.
		string saved = (string)Launch.Run(typeof(ShopTests), body, device);
		// The second launch must read the same summary back from storage.
		Assert.Equal(saved, Launch.Run(typeof(ShopTests), nameof(Saved), device));
	}

	[Fact]
	public void AnUpgradeBoughtRaisesItsLevelByOneAndTakesItsPrice()
	{
		AssertKept(nameof(Upgrade));
	}

	static string Upgrade(string device)
	{
		// candy points level 2 costs 500
		Play.ToLobby(device, db => db.NumCoins = 1200);
		// This opens the candy-points upgrade popup. BuyShopItem then buys whatever that popup is
		// showing.
		Lobby.SendMessage("CandyPointUpgradePopup");
		Assert.Equal("500", BuyAbWindow.Self.mBuyItemCost.text);
		Lobby.SendMessage("BuyShopItem");
		EngineHost.Frames(5);
		Assert.Equal(2, Account.Instance.PointUpLv);
		// 1200 − 500 = 700 coins, and the play menu's level label reads LV.2.
		Assert.Equal(700, Account.Instance.Coin);
		Assert.Equal("LV.2", Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Root/PlayMenu/CandyPointUpButton/Level").text);
		// the open window moves on to the next level
		Assert.Equal("3", BuyAbWindow.Self.mNewLevel.text);
		// The summary is taken while still in the lobby, for AssertKept to compare.
		return Saved(null);
	}

	[Fact]
	public void WithoutEnoughCoinsTheUpgradeOffersTheCoinShopAndChangesNothing()
	{
		Launch.Run(typeof(ShopTests), nameof(NotEnough), Launch.NewDevice());
	}

	static void NotEnough(string device)
	{
		// 499 coins is one short of the 500 the upgrade costs.
		Play.ToLobby(device, db => db.NumCoins = 499);
		// The summary is taken before the attempt, so any change to what is saved shows up.
		string before = Saved(null);
		Lobby.SendMessage("CandyPointUpgradePopup");
		Lobby.SendMessage("BuyShopItem");
		EngineHost.Frames(5);
		Assert.True(MessageWindow.Self.IsShow);
		// StringTable entry 348 is the refusal text. The level stays 1 and the coins stay 499.
		Assert.Equal(StringTable.Get(348), Play.Find<UILabel>("TopLayer/Anchor/MessageWindow/Text").text);
		Assert.Equal(before, Saved(null));
		Assert.Equal(1, Account.Instance.PointUpLv);
		Assert.Equal(499, Account.Instance.Coin);
	}

	[Fact]
	public void ABoosterBoughtShowsItsNewCount()
	{
		AssertKept(nameof(Booster));
	}

	static string Booster(string device)
	{
		// the EXP booster costs 500
		Play.ToLobby(device, db => db.NumCoins = 1200);
		// This opens the first boost item's popup. The two BuyShopItem messages below buy it
		// twice.
		Lobby.SendMessage("BoostItem1Popup");
		Lobby.SendMessage("BuyShopItem");
		EngineHost.Frames(5);
		Lobby.SendMessage("BuyShopItem");
		EngineHost.Frames(5);
		Assert.Equal(2, Account.Instance.GetBoosterItemCount(SysTable.BOOSTER.TYPE.EXPx2));
		// 1200 − 2 × 500 = 200. The play menu and the still-open buy window both show the new
		// count, 2.
		Assert.Equal(200, Account.Instance.Coin);
		Assert.Equal("2", Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Root/PlayMenu/BoostButton01/Count/Count").text);
		Assert.Equal("2", BuyWindow.Self.mCountText.text);
		return Saved(null);
	}

	[Fact]
	public void ACharacterBoughtAppearsInTheList()
	{
		AssertKept(nameof(Character));
	}

	static string Character(string device)
	{
		// character 3 is sold for its first level's cost, 500 coins
		Play.ToLobby(device, db => db.NumCoins = 1200);
		Lobby.SendMessage("GoCharacterShop");
		EngineHost.Frames(5);
		// Slot objects are named by their index in CharacterSlot.mDatas, so the index of ID 3
		// gives the slot's path.
		GameObject slot = GameObject.Find("ListRoot/CharacterList/Anchor/Offset/" + CharacterSlot.mDatas.FindIndex(d => d.ID == 3));
		slot.SendMessage("BuyCharacter");
		EngineHost.Frames(5);
		// Owning the character means level 1, and 1200 − 500 = 700.
		Assert.Equal(1, Account.Instance.GetCharacterLv(3));
		Assert.Equal(700, Account.Instance.Coin);
		// owned characters come first: it is the second, with its level shown
		Assert.Equal(3, CharacterSlot.mDatas[1].ID);
		// After the reorder, slot 1 belongs to character 3, so its level label reads 1.
		Assert.Equal("1", Play.Find<UILabel>("ListRoot/CharacterList/Anchor/Offset/1/Info/Level").text);
		return Saved(null);
	}

	[Fact]
	public void APetDrawAddsAPetOrLevelsOne()
	{
		AssertKept(nameof(PetDraw));
	}

	static string PetDraw(string device)
	{
		// One draw from 3500 coins leaves 500, so a draw costs 3000.
		Play.ToLobby(device, db => db.NumCoins = 3500);
		// The pet count and the level sum are taken before the draw to tell which outcome
		// happened.
		int pets = Account.Instance.MyPartners().Count, levels = PartnerLevels();
		Lobby.SendMessage("ShopCandymonBuy");
		Lobby.SendMessage("CandyMonBuy1");
		EngineHost.Frames(5);
		Assert.Equal(500, Account.Instance.Coin);
		// If the pick window shows, the draw added a new pet. Otherwise an owned pet gained a
		// level, so the level sum grows by exactly 1.
		Assert.True(CandymonPickOkWindow.Self.IsShow ? Account.Instance.MyPartners().Count == pets + 1 : PartnerLevels() == levels + 1);
		return Saved(null);
	}

	static int PartnerLevels()
	{
		// The sum of every owned pet's level, each cast to int.
		return Account.Instance.MyPartners().ConvertAll(p => (int)p.Level).Sum();
	}

	[Fact]
	public void ADrawIsRefusedOnlyWhenEveryPetOfItsClassIsAtLevelTen()
	{
		// class 1 gives pets 1 to 9: all at 10 but the last one listed, then all at 10
		Assert.Equal(true, Launch.Run(typeof(ShopTests), nameof(DrawnOfFullClass), Launch.NewDevice(), 5));
		// With the last pet at 5, the draw goes through and coins are spent (true). With every pet
		// at 10, it is refused (false).
		Assert.Equal(false, Launch.Run(typeof(ShopTests), nameof(DrawnOfFullClass), Launch.NewDevice(), 10));
	}

	static bool DrawnOfFullClass(string device, int lastLevel)
	{
		Play.ToLobby(device, db =>
		{
			db.NumCoins = 3500;
			// Pets 2 to 9 are added to the pets the record already holds.
			for (int sid = 2; sid <= 9; sid++)
				db.AddCandymon(sid);
			db.CandymonInven.ForEach(c => c.Level = 10);
			// Every pet is set to 10, then the last one in the list is set to lastLevel.
			db.CandymonInven[db.CandymonInven.Count - 1].Level = lastLevel;
		});
		Lobby.SendMessage("ShopCandymonBuy");
		Lobby.SendMessage("CandyMonBuy1");
		EngineHost.Frames(5);
		// A system dialog is pushed only for the refused draw.
		Assert.Equal(lastLevel == 10, SysDlg.IsPushedAny);
		// Whether the draw happened is read from whether the coins moved off 3500.
		return NetModuleLocal.db.NumCoins != 3500;
	}

	[Fact]
	public void TheGiftPetForEightPetsIsClaimedInTheLobbyAfterARun()
	{
		Launch.Run(typeof(ShopTests), nameof(GiftPetAfterRun), Launch.NewDevice());
	}

	static void GiftPetAfterRun(string device)
	{
		Play.ToLobby(device, db =>
		{
			db.NumEnergyCandies = 3;
			// A high score of 1000000 stops the run from setting a new best. So ResultWindow.Ok
			// leads straight back to the lobby, without the best-score window.
			db.Highscore = 1000000;
			// Pets 2 to 8 are added. The gift claimed below is pet 9.
			for (int sid = 2; sid <= 8; sid++)
				db.AddCandymon(sid);
		});
		Play.StartRun();
		Play.ToScene("InGame");
		Play.DeclineRevives();
		ResultWindow.Self.Ok();
		Play.ToScene("OutGame");
		EngineHost.Frames(30);
		Lobby.SendMessage("ShowGiftPartnerWindow");
		// Slot 0 of the gift window claims pet 9 and turns on its Geted mark.
		GameObject.Find("TopLayer/Anchor/SRPartnerGiftWindow/0").SendMessage("Get");
		Assert.NotNull(NetModuleLocal.db.GetCandymon(9));
		Assert.True(GameObject.Find("TopLayer/Anchor/SRPartnerGiftWindow/0/Geted").activeSelf);
		// only this lobby's two slots are refreshed
		Assert.Equal(2, SRGiftPartnerSlot.mParts.Count);
		// Unity's == null is also true for destroyed objects. So this catches slots left behind by
		// the lobby that was loaded before the run.
		Assert.DoesNotContain(SRGiftPartnerSlot.mParts, s => s == null);
	}

	[Fact]
	public void ACoinPackIsBoughtWithDiamonds()
	{
		AssertKept(nameof(CoinPack));
	}

	static string CoinPack(string device)
	{
		// the first pack: 10000 coins for 20 diamonds
		Play.ToLobby(device, db => db.NumDiamonds = 25);
		Lobby.SendMessage("GoCoinShop");
		EngineHost.Frames(5);
		GameObject.Find("ListRoot/CoinList/Anchor/Offset").GetComponentsInChildren<CoinSlot>()[0].SendMessage("Buy");
		EngineHost.Frames(5);
		// The first pack gives 0 + 10000 coins and leaves 25 − 20 = 5 diamonds. The coin bar shows
		// 10,000 in N0 format.
		Assert.Equal(10000, Account.Instance.Coin);
		Assert.Equal(5, Account.Instance.Cash);
		Assert.Equal("10,000", Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Top/CoinBar/Label").text);
		return Saved(null);
	}

	[Fact]
	public void APaidGiftBagGrantsItsContentOnlyWhenPaidAndOnce()
	{
		AssertKept(nameof(GiftBag));
	}

	static string GiftBag(string device)
	{
		// today's time-limited gift is the first, the lyre-woman bag
		Play.ToLobby(device, db =>
		{
			db.giftcount = 1;
			db.gifttime = DateTime.Now.DayOfYear;
		});
		// The window is found once, before the popup, and every Buy below is sent to it.
		GameObject window = GameObject.Find("TopLayer/Anchor/GiftBox_lyrewoman");
		string before = Saved(null);
		Lobby.SendMessage("TimeLimitGift");
		EngineHost.Wait(0.2f);
		Assert.True(GiftBox_lyrewoman.Self.IsShow);
		// PayNext is not set, so this payment does not go through. After the dialog is answered,
		// the summary must be unchanged.
		window.SendMessage("Buy");
		EngineHost.Frames(5);
		GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		Assert.Equal(before, Saved(null));

		int coins = Account.Instance.Coin;
		BillingActivity.PayNext = true;
		Lobby.SendMessage("TimeLimitGift");
		EngineHost.Wait(0.2f);
		window.SendMessage("Buy");
		EngineHost.Frames(5);
		// The bag grants 18888 coins, character 12 and pet 10 at level 1, and marks
		// GiftBagsState[21] as "1".
		Assert.Equal(coins + 18888, Account.Instance.Coin);
		Assert.Equal(1, Account.Instance.GetCharacterLv(12));
		Assert.Equal(1, Account.Instance.GetPartnerLv(10));
		Assert.Equal("1", NetModuleLocal.db.GiftBagsState[21]);

		// bought: a second tap is refused and nothing is charged or granted
		string bought = Saved(null);
		BillingActivity.PayNext = true;
		window.SendMessage("Buy");
		GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		// PayNext is still set, so the refused second tap never attempted a payment.
		Assert.True(BillingActivity.PayNext);
		Assert.Equal(bought, Saved(null));
		return bought;
	}

	[Fact]
	public void ABundlesBoostersComeWithItsPaymentAndCostNoCoins()
	{
		Launch.Run(typeof(ShopTests), nameof(BundleBoosters), Launch.NewDevice());
	}

	static void BundleBoosters(string device)
	{
		Play.ToLobby(device, db => db.NumCoins = 100);
		// the lamp bag as the lottery wheel offers it (RollManager.ShowGiftbox)
		Lobby.SendMessage("ShowLottery");
		GiftBox1yuanWindow.Self.Show();
		BillingActivity.PayNext = true;
		GiftBox1yuanWindow.Self.SendMessage("Buy");
		EngineHost.Frames(5);
		// The coins are exactly 100 + 18888, so the bag's WALKTAG booster and pet 21 cost nothing,
		// and isShopItem stays false.
		Assert.Equal(100 + 18888, Account.Instance.Coin);
		Assert.Equal(1, Account.Instance.GetBoosterItemCount(SysTable.BOOSTER.TYPE.WALKTAG));
		Assert.Equal(1, Account.Instance.GetPartnerLv(21));
		Assert.False(OutGameManager.isShopItem);

		// the new player's bag sends two boosters at once
		GiftBoxNewplayerWindow.Self.Show();
		BillingActivity.PayNext = true;
		GiftBoxNewplayerWindow.Self.SendMessage("Buy");
		EngineHost.Frames(5);
		// This bag adds another 3000 coins and one each of the EXPx2 and ZETCOASTER boosters.
		Assert.Equal(100 + 18888 + 3000, Account.Instance.Coin);
		Assert.Equal(1, Account.Instance.GetBoosterItemCount(SysTable.BOOSTER.TYPE.EXPx2));
		Assert.Equal(1, Account.Instance.GetBoosterItemCount(SysTable.BOOSTER.TYPE.ZETCOASTER));
	}
}
