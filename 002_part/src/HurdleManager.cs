/*
 * A static registry of spawned hurdles; Hit returns the first registered hurdle, in insertion
 * order, whose box overlaps the query, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class HurdleManager
{
	public static HurdleManager Self;
	
	private List<Hurdle> mHurdles = new List<Hurdle>();
	
	public HurdleManager ()
	{
		// Each new instance replaces the shared Self.
		Self = this;
	}
	
	public void Add (Hurdle hurdle)
	{
		mHurdles.Add(hurdle);
	}
	
	public void Remove (Hurdle hurdle)
	{
		mHurdles.Remove(hurdle);
	}
	
	public Hurdle Hit (Vector3 center,Vector3 size)
	{
		foreach(Hurdle h in mHurdles)
		{
			if(h.Hit(center,size))
			{
				return h;
			}
		}
		return null;
	}
	
	public void Clear ()
	{
		mHurdles.Clear();
	}
}
