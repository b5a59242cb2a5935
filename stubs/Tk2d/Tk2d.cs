// Stand-in for 2D Toolkit and its Spine runtime: animation state of blank skeletons, and the 2D camera.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpineAnimation : MonoBehaviour
{
	public static bool frameRateThrottling = true;
	public bool loop;
	public float animationSpeed = 1f;
	public bool bindAnimatedPose;
	List<string> mPlayed = new List<string>();

	// There is no skeleton data: the animations it has are taken to be those played on it.
	public string animationName
	{
		set
		{
			if (!string.IsNullOrEmpty(value) && !mPlayed.Contains(value)) mPlayed.Add(value);
		}
	}

	public bool HasAnimation(string name)
	{
		return mPlayed.Contains(name);
	}

	public void SetBindAnimatedPose(bool bind)
	{
		bindAnimatedPose = bind;
	}
}

public class tk2dSpineSkeleton : MonoBehaviour
{
	public string skin;

	public void SetSkin(string skinName)
	{
		skin = skinName;
	}
}

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { None, FitWidth, FitHeight, FitVisible, StretchToFit, PixelPerfect }
	public AutoScaleMode autoScaleMode = AutoScaleMode.None;
}

public class tk2dCamera : MonoBehaviour
{
	public tk2dCameraResolutionOverride[] resolutionOverride = { new tk2dCameraResolutionOverride() };
}
