using UnityEngine;

public class FXManager : MonoBehaviour
{
	public static FXManager Instance = null;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Spawns the effect's pooled object at the position and plays its animation.
	/// </summary>
	public FX Play(string name, Vector3 position, bool loop)
	{
		FX fx = CCSys.Spawn(name, position).GetComponent<FX>();
		fx.PlayAnimation("animation", loop);
		return fx;
	}
}
