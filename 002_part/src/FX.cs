using UnityEngine;

/// <summary>
/// An effect from FXManager: back to its pool once its animation is over (a looping one stays).
/// </summary>
public class FX : Animatable
{
	protected override void Update()
	{
		base.Update();
		if (!IsPlaying)
			CCSys.Unspawn(gameObject);
	}
}
