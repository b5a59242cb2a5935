/*
 * A moving box, measured once from its collider, that each frame asks HurdleManager for one
 * overlapping hurdle and knocks it away through Hit.
 */
using UnityEngine;

/// <summary>
/// 有速度的碰撞块，可作为移动碰撞快（非场景的静态）
/// </summary>
public class HurdleDestroyer : MonoBehaviour
{
	private Transform Transform;
	
	private Vector3 CenterOffset;
	private Vector3 Size;
	
	private void Awake ()
	{
		Transform = transform;
		
		Transform.position = Vector3.zero;
		
		CenterOffset = collider.bounds.center;
		Size = collider.bounds.extents;
		
		Destroy(collider);
	}
	
	private void Update ()
	{
		Hurdle h = HurdleManager.Self.Hit(Transform.position + CenterOffset,Size);
		if(h != null)
		{
			h.Hit();
		}
	}
}
