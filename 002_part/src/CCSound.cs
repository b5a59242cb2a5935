/*
 * Sources live in one list on the singleton: Play adds one, the Stop calls mark matches to fade
 * and drop those already silent, and Update advances every fade and clears finished ones. An alias
 * is resolved once, so an alias naming another alias is not followed further.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound player kept across scenes. Nothing is heard: it keeps what plays, in which group and at
/// what volume. Sounds named "bgm_..." are in group "bgm" and loop, one at a time; the rest are
/// one-shots in group "sfx" that end on the next frame. An alias ("$MainBGM$") names another sound.
/// A disabled group stops and plays nothing. Paused holds every volume change.
/// </summary>
public class CCSound : SingletonMonoBehaviour<CCSound>
{
	public bool Paused;

	List<CCSoundSource> mSources = new List<CCSoundSource>();
	Dictionary<string, string> mAliases = new Dictionary<string, string>();
	List<string> mDisabledGroups = new List<string>();
	bool mLowPassFilters;
	float mLastTime;

	protected override void Awake()
	{
		base.Awake();
		mLastTime = Time.realtimeSinceStartup;
	}

	public void Init()
	{
		mSources.Clear();
		mAliases.Clear();
		mDisabledGroups.Clear();
		mLowPassFilters = false;
	}

	static string Resolve(string name)
	{
		string target;
		return Instance.mAliases.TryGetValue(name, out target) ? target : name;
	}

	public static void SetAlias(string alias, string name)
	{
		Instance.mAliases[alias] = name;
	}

	public static void Play(string name, float volume = 1f, float pitch = 1f, float delay = 0f, float fadeInTime = 0f, float pan = 0f)
	{
		name = Resolve(name);
		// The group is chosen from the resolved name, so an alias of a "bgm_" name also loops.
		string group = name.StartsWith("bgm_") ? "bgm" : "sfx";
		if (Instance.mDisabledGroups.Contains(group))
			return;

		bool loop = group == "bgm";
		// With no fade, the old music's volume drops to 0 within this call and StopWhere removes
		// it before the new source is added.
		if (loop)
			StopInGroup(group);

		CCSoundSource source = new CCSoundSource(name, group, loop, volume);
		// With a delay or fade-in the source starts silent; e.g. volume 0.8 with a 2 s fade rises
		// from 0 to 0.8 over the 2 s after the delay.
		if (delay > 0f || fadeInTime > 0f)
		{
			source.volume = 0f;
			source.SetSmoothVolume(volume, fadeInTime, delay);
		}
		Instance.mSources.Add(source);
	}

	public static bool IsPlaying(string name)
	{
		name = Resolve(name);
		return Instance.mSources.Exists(s => s.name == name && !s.IsStopping);
	}

	public static CCSoundSource GetBGMSource()
	{
		// Gives the newest bgm source not fading out, or null.
		return Instance.mSources.FindLast(s => s.group == "bgm" && !s.IsStopping);
	}

	public static void Stop(string name, float fadeOutTime, float delay)
	{
		name = Resolve(name);
		StopWhere(s => s.name == name, fadeOutTime, delay);
	}

	public static void StopInGroup(string group, float fadeOutTime = 0f, float delay = 0f)
	{
		StopWhere(s => s.group == group, fadeOutTime, delay);
	}

	public static void StopAll(float fadeOutTime, float delay)
	{
		StopWhere(s => true, fadeOutTime, delay);
	}

	static void StopWhere(System.Predicate<CCSoundSource> match, float fadeOutTime, float delay)
	{
		List<CCSoundSource> sources = Instance.mSources;
		foreach (CCSoundSource s in sources)
		{
			if (match(s))
				s.Stop(fadeOutTime, delay);
		}
		// Only sources already at 0 leave here; ones still fading stay until Update brings them
		// down.
		sources.RemoveAll(s => s.IsStopped);
	}

	public static void SetSmoothVolume(string name, float volume, float time, float delay)
	{
		name = Resolve(name);
		foreach (CCSoundSource s in Instance.mSources)
		{
			if (s.name == name && !s.IsStopping)
				s.SetSmoothVolume(volume, time, delay);
		}
	}

	public static void ClearSmoothVolume(string name)
	{
		name = Resolve(name);
		foreach (CCSoundSource s in Instance.mSources)
		{
			if (s.name == name)
				s.ClearSmoothVolume();
		}
	}

	public static void SetGroupDisabled(string group, bool disabled)
	{
		List<string> groups = Instance.mDisabledGroups;
		// Removing first keeps the list free of duplicates; enabling a group is just this removal.
		groups.Remove(group);
		if (disabled)
		{
			groups.Add(group);
			StopInGroup(group);
		}
	}

	public static void OffLowPassFilters()
	{
		Instance.mLowPassFilters = false;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		// Real time keeps fades running while Time.timeScale is 0; the clock also moves on while
		// Paused, so a paused span is not applied as one big step afterwards.
		float deltaTime = now - mLastTime;
		mLastTime = now;
		if (Paused)
			return;

		foreach (CCSoundSource s in mSources)
			s.Update(deltaTime);
		// Non-looping sources leave after their first Update, the frame after Play.
		mSources.RemoveAll(s => s.IsStopped || !s.loop);
	}
}
