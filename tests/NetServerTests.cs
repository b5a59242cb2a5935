/*
 * Drives the local server within one process, without launches. Start resets the engine, loads the
 * tables, switches NetConn to its local module and gives it a fresh db. Send asserts that no reply
 * comes within the call and returns the one delivered after a frame.
 */
using Protocol;
using UnityEngine;
using Xunit;

/// <summary>
/// The local server driven as the game drives it: NetConn.Request, answered on a later frame.
/// </summary>
public class NetServerTests
{
	static NetLocalDB Start()
	{
		EngineHost.Reset(Launch.NewDevice());
		Assert.Equal("", SysTable.Load());
		NetConn.Instance.InitModule(true);
		NetModuleLocal.db = new NetLocalDB();
		return NetModuleLocal.db;
	}

	static NFUN.ReqAndRes Send(Protocol.Protocol req)
	{
		NFUN.ReqAndRes reply = null;
		NetConn.Request(req, rar => reply = rar);
		Assert.Null(reply);
		EngineHost.Frames(1);
		return reply;
	}

	[Fact]
	public void PlayResultLevelsUpAtTheTableMarkAndKeepsTheBest()
	{
		NetLocalDB db = Start();
		db.Highscore = 5000;
		// level 1 takes 300 exp
		NFUN.ReqAndRes reply = Send(new PlayResultReq() { Coin = 100, Exp = 350, Score = 3000 });
		PlayResultRes res = (PlayResultRes)reply.Res;
		Assert.Equal((short)Result.Success, reply.Result);
		// 350 exp against the 300 mark gives level 2 with 50 exp left; the best stays 5000 while
		// the weekly best takes 3000.
		Assert.Equal(2, res.Level);
		Assert.Equal(50, res.MyExp);
		Assert.Equal(100, res.MyCoin);
		Assert.Equal(5000, db.Highscore);
		Assert.Equal(3000, db.WeeklyHighscore);
	}

	[Fact]
	public void BuyAbilityRefusesWithoutCoinsAndChangesNothing()
	{
		NetLocalDB db = Start();
		// candy points level 2 costs 500
		db.NumCoins = 499;
		NFUN.ReqAndRes reply = Send(new BuyAbilityReq() { AbilityType = 0 });
		// 499 is one short of the 500 cost, so the level and the coins are unchanged.
		Assert.Equal((short)Result.CoinNotEnough, reply.Result);
		Assert.Equal(1, db.PointUpLevel);
		Assert.Equal(499, db.NumCoins);

		db.NumCoins = 600;
		reply = Send(new BuyAbilityReq() { AbilityType = 0 });
		Assert.Equal((short)Result.Success, reply.Result);
		Assert.Equal(2, ((BuyAbilityRes)reply.Res).PointUpLevel);
		// 600 less the 500 cost leaves 100.
		Assert.Equal(100, db.NumCoins);
	}
}
