/*
 * Checks NetLocalDB on its own, outside a full launch. A record saved and loaded into a new
 * instance must serialize to the same JSON. Energy candies refill from the minutes elapsed since
 * EnergyCandyDate.
 */
using System;
using LitJson;
using UnityEngine;
using Xunit;

public class NetTests
{
	[Fact]
	public void LocalDbRoundTripsThroughMaskedPrefs()
	{
		EngineHost.Reset(Launch.NewDevice());
		NetLocalDB db = new NetLocalDB();
		db.NumCoins = 1234;
		db.tutorial = eTutorialType.None;
		db.RollUpLimit = 3;
		db.mLotteryPointNifo.mLotteryPoint = 40;
		db.GiftBagsState[21] = "1";
		db.AddCandymon(9);
		db.ItemInven.Add(new NetLocalDB.ItemInfo() { Sid = 5, Count = 2 });
		db.EnergyCandyDate = new DateTime(2026, 1, 2, 3, 4, 5);
		db.Save();
		// Save leaves nothing under the plain key "NetLocalDB", yet Load below still reads the
		// record back.
		Assert.False(PlayerPrefs.HasKey("NetLocalDB"));

		NetLocalDB loaded = new NetLocalDB();
		loaded.Load();
		// Comparing JsonMapper output checks every serialized field at once, so a field that Save
		// drops or Load misreads fails here.
		Assert.Equal(JsonMapper.ToJson(db), JsonMapper.ToJson(loaded));

		// a fast-iteration start reads its own record: here none, so a new player
		GameSystem.fastIteration = true;
		loaded.Load();
		// The flag is cleared right after Load, so it cannot leak into other tests.
		GameSystem.fastIteration = false;
		Assert.Equal(eTutorialType.FALSE, loaded.tutorial);
		Assert.Equal(3, loaded.NumEnergyCandies);
	}

	[Fact]
	public void EnergyCandiesRefillOnePerTenMinutesUpToTheCap()
	{
		NetLocalDB db = new NetLocalDB();
		DateTime start = DateTime.Now.AddMinutes(-25);
		db.NumEnergyCandies = 0;
		db.EnergyCandyDate = start;
		// 25 minutes gives two whole ten-minute steps, so two candies. The date moves exactly 20
		// minutes, so the leftover 5 count toward the next candy.
		db.RefillEnergyCandies();
		Assert.Equal(2, db.NumEnergyCandies);
		Assert.Equal(start.AddMinutes(20), db.EnergyCandyDate);

		db.EnergyCandyDate = DateTime.Now.AddHours(-5);
		db.RefillEnergyCandies();
		// Five hours would give 30 candies, but the count stops at the cap of 3.
		Assert.Equal(3, db.NumEnergyCandies);

		// candies given past the cap are kept
		db.NumEnergyCandies = 7;
		db.RefillEnergyCandies();
		Assert.Equal(7, db.NumEnergyCandies);
	}
}
