using UnityEngine;

public class Animatable : CCPoolable
{
	public class Resource
	{
		public int imageSizeX;
	}

	public Resource resource;

	protected virtual void Awake()
	{
		throw new System.NotImplementedException("skeleton");
	}

	protected virtual void Update()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public bool HasAnimation(string name)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void PlayAnimation(string name, bool loop, float speed = 1f)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void PlayQueuedAnimation(string name, bool loop, float speed)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void SetAnimationSpeed(float speed)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
