/*
 * Loads the game tables on a fresh device and checks that the ids and cross-references used
 * elsewhere resolve. The assertions pin table counts, ten-entry upgrade-cost arrays, ids reached
 * from other rows, and fixed values on given rows.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SysTableTests
{
	[Fact]
	public void TablesLoadAndTheIdsTheCodeUsesResolve()
	{
		EngineHost.Reset(Launch.NewDevice());
		Assert.Equal("", SysTable.Load());
		int chars = SysTable.Count<SysTable.CHARACTER>();
		Assert.True(chars >= 20);
		// Character ids are taken as running from 1 to the count, so a gap in the ids fails here.
		for (int i = 1; i <= chars; i++)
		{
			string condition;
			SysTable.CHARACTER c = SysTable.Get<SysTable.CHARACTER>(i);
			// The condition text is discarded, and the call only has to complete for every
			// character.
			c.OpenCondition(out condition);
			Assert.Equal(10, SysTable.Get<SysTable.CHARACTERSKILL>(c.CharacterSkill).C_upcostLv.Length);
		}
		foreach (SysTable.PARTNER p in SysTable.Datas<SysTable.PARTNER>().Values)
			Assert.Equal(10, SysTable.Get<SysTable.PARTNERSKILL>(p.Skill).P_upcostLv.Length);
		foreach (int id in new[] { 1, 5, 7, 9, 10, 12, 18, 21, 22 })
			Assert.NotNull(SysTable.Get<SysTable.PARTNER>(id));
		foreach (SysTable.CANDYBALL b in SysTable.Datas<SysTable.CANDYBALL>().Values)
			Assert.NotNull(SysTable.Get<SysTable.PARTNER>(b.Cball_Prize));
		Assert.All(Enumerable.Range(1, 4), k => Assert.Contains(SysTable.Datas<SysTable.CANDYBALL>().Values, b => b.Cball_class == k));
		Assert.All(Enumerable.Range(1, 30), lv => Assert.NotNull(SysTable.Get<SysTable.AVILITY>(lv)));
		// Each BOOSTER.TYPE value is also a row id, so a new enum member needs a matching row.
		Assert.All(Enum.GetValues(typeof(SysTable.BOOSTER.TYPE)).Cast<int>(), id => Assert.NotNull(SysTable.Get<SysTable.BOOSTER>(id)));
		Assert.Equal(3, SysTable.Get<SysTable.RANDOMBOOSTER>(10).SourceFile);
		Assert.Equal(20, SysTable.Get<SysTable.RANDOMBOOSTER>(6).CharacterSkill.ID);
		Assert.All(Enumerable.Range(1, 5), id => Assert.NotNull(SysTable.Get<SysTable.GiftBox>(id)));
		Assert.All(Enumerable.Range(1, 3), id => Assert.NotNull(SysTable.Get<SysTable.DATACASH>(id)));
		// The last level's row has zero XP.
		Assert.Equal(0, SysTable.Get<SysTable.LEVEL>(SysTable.Count<SysTable.LEVEL>()).XP);
		SysTable.HURDLE h = SysTable.Get<SysTable.HURDLE>(30);
		Assert.NotNull(SysTable.Get<SysTable.ITEM>(h.hurdle_dropcoinid).PrefabName);
		Assert.Contains(SysTable.Datas<SysTable.SHOP>().Values, s => s.ShopType == SysTable.SHOP.SHOP_TYPE.ENEGYCANDY);
		// TryGet yields null for an id with no invite-reward row.
		Assert.Null(SysTable.TryGet<SysTable.INVITEREWARD>(2));
		Assert.Equal(SysTable.INVITEREWARD.TYPE.Coin, SysTable.TryGet<SysTable.INVITEREWARD>(1).reward_type);
	}
}
