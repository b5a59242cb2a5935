using UnityEngine;

/// <summary>
/// A pooled object with a Spine animation. The skeletons are blank, with no frames: an animation
/// that does not loop is over at the first Update that runs it forward, and a queued one follows.
/// </summary>
public class Animatable : CCPoolable
{
	[System.Serializable]
	public class Resource
	{
		public int imageSizeX;
	}

	public Resource resource;

	tk2dSpineAnimation mAnimation;
	bool mPlaying;
	string mQueuedName;
	bool mQueuedLoop;
	float mQueuedSpeed;

	protected bool IsPlaying
	{
		get { return mPlaying; }
	}

	protected virtual void Awake()
	{
		mAnimation = GetComponent<tk2dSpineAnimation>();
	}

	protected virtual void Update()
	{
		if (mPlaying && !mAnimation.loop && mAnimation.animationSpeed > 0f)
		{
			mPlaying = false;
			if (mQueuedName != null)
				PlayAnimation(mQueuedName, mQueuedLoop, mQueuedSpeed);
		}
	}

	public bool HasAnimation(string name)
	{
		return mAnimation.HasAnimation(name);
	}

	public void PlayAnimation(string name, bool loop, float speed = 1f)
	{
		mAnimation.animationName = name;
		mAnimation.loop = loop;
		mAnimation.animationSpeed = speed;
		mPlaying = true;
		mQueuedName = null;
	}

	public void PlayQueuedAnimation(string name, bool loop, float speed)
	{
		if (mPlaying && !mAnimation.loop)
		{
			mQueuedName = name;
			mQueuedLoop = loop;
			mQueuedSpeed = speed;
		}
		else
		{
			PlayAnimation(name, loop, speed);
		}
	}

	public void SetAnimationSpeed(float speed)
	{
		mAnimation.animationSpeed = speed;
	}
}
