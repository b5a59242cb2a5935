/*
 * A fixed box that each frame takes at most one overlapping hurdle from HurdleManager and converts
 * it. Without Drop the hurdle becomes a coin or candy shape; with Drop it bursts and throws
 * pickups driven by the table. Active shows or hides the whole object.
 */
using UnityEngine;

public class HurdleUpgrader : MonoBehaviour
{
	private Transform Transform;
	
	public Vector3 CenterOffset;
	public Vector3 Size;
	
	public bool Drop;
	
	public bool UseCoin = true;
	
	private void Awake ()
	{
		Transform = transform;
		
		Transform.position = Vector3.zero;
		// These values overwrite any inspector settings for the public fields.
		CenterOffset = new Vector3(100f,-300f,0f);
		Size = new Vector3(100f,600f,0f);
	}
	
	private void Update ()
	{
		Hurdle h = HurdleManager.Self.Hit(Transform.position + CenterOffset,Size);
		if(h != null)
		{
			if(!Drop)
			{
				if(UseCoin)
				{
					h.ChangeToCoinShape();
				}
				else
				{
					h.ChangeToCandyShape();
				}
			}
			else
			{
				Vector3 pos = h.Center;
				pos.z = -10f;
				
				if(UseCoin)
				{
					SysTable.ITEM item = SysTable.Get<SysTable.ITEM>(h.mData.hurdle_dropcoinid);
					
					// Spawns hurdle_dropcoin copies of the item prefab at the hurdle centre, each
					// with a random direction and jump power; a count of zero spawns none, but the
					// hurdle still bursts.
					for(int i = 0;i < h.mData.hurdle_dropcoin;i++)
					{
						GameObject eatCoin = CCSys.Spawn(item.PrefabName,pos);
						eatCoin.transform.position = pos;
						DropItem drop = eatCoin.GetComponent<DropItem>();
						drop.mDirection = Random.Range(-0.5f,0.2f);
						drop.mJumpPowor = Random.Range(5.3f,5.4f);
						drop.mLimitY = 96f;
						drop.Drop(false);
					}
				}
				else
				{
					SysTable.ITEM item = SysTable.Get<SysTable.ITEM>(h.mData.hurdle_dropcandyid);
					
					for(int i = 0;i < h.mData.hurdle_dropcandy;i++)
					{
						GameObject eatCandy = CCSys.Spawn(item.PrefabName,pos);
						eatCandy.transform.position = pos;
						DropItem drop = eatCandy.GetComponent<DropItem>();
						drop.mDirection = Random.Range(-0.5f,0.2f);
						drop.mJumpPowor = Random.Range(5.3f,5.4f);
						drop.mLimitY = 96f;
						drop.Drop(false);
					}
				}
				
				h.BoomNoItem();
			}
		}	
	}
	
	public void Active (bool active)
	{
		gameObject.SetActive(active);
	}
}
