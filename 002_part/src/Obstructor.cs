using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Warns of moving hurdles in a run that made the alert marks (not the tutorial): one laid off
/// screen flashes a mark at the right edge, and the marks over the runner stay up until every such
/// hurdle has passed it or is gone.
/// </summary>
public class Obstructor
{
	static InGameManager mRun;
	static List<Hurdle> mComing = new List<Hurdle>();

	public static void MakeAlertMarks()
	{
		mRun = InGameManager.Self;
		mComing.Clear();
	}

	public static void Alert(Hurdle hurdle)
	{
		if (mRun != InGameManager.Self)
			return;
		mComing.Add(hurdle);
		FXManager.Instance.Play("fx/heckler-lighting-fx", new Vector3(760f, hurdle.Transform.position.y + CCShape.Cell, -10f), false);
		InGameManager.Self.ShowMark();
	}

	public static void Process()
	{
		if (mComing.Count == 0)
			return;
		mComing.RemoveAll(h => !h.gameObject.activeSelf || h.IsHit || h.Transform.position.x < Character.Self.Transform.position.x);
		if (mComing.Count == 0)
			InGameManager.Self.HideMark();
	}
}
