using UnityEngine;

/// <summary>
/// One playing sound: its name, group and volume. Volume changes and fade-outs advance with
/// CCSound's Update while sound is not paused; a stopped source is dropped when its volume is 0.
/// </summary>
public class CCSoundSource
{
	public readonly string name;
	public readonly string group;
	public readonly bool loop;
	public float volume;

	float mPlayVolume;
	float mFromVolume;
	float mToVolume;
	float mElapsed;
	float mDuration;
	bool mStopping;

	public CCSoundSource(string name, string group, bool loop, float volume)
	{
		this.name = name;
		this.group = group;
		this.loop = loop;
		mPlayVolume = volume;
		this.volume = volume;
		mToVolume = volume;
	}

	public bool IsStopping
	{
		get { return mStopping; }
	}

	public bool IsStopped
	{
		get { return mStopping && volume <= 0f; }
	}

	public void SetSmoothVolume(float targetVolume, float time, float delay)
	{
		mFromVolume = volume;
		mToVolume = targetVolume;
		mElapsed = -delay;
		mDuration = time;
		Update(0f);
	}

	public void ClearSmoothVolume()
	{
		if (!mStopping)
			SetSmoothVolume(mPlayVolume, 0f, 0f);
	}

	public void Stop(float fadeOutTime, float delay = 0f)
	{
		mStopping = true;
		SetSmoothVolume(0f, fadeOutTime, delay);
	}

	public void Update(float deltaTime)
	{
		mElapsed += deltaTime;
		if (mElapsed >= mDuration)
			volume = mToVolume;
		else if (mElapsed > 0f)
			volume = Mathf.Lerp(mFromVolume, mToVolume, mElapsed / mDuration);
	}
}
