/*
 * Builds an AHItemInventory from a server ItemInventory, copying each item's Sid and Count into a
 * new list in the same order, plus the random booster id.
 */
using System.Collections.Generic;

/// <summary>
/// Client copy of ItemInventory.
/// </summary>
public class AHItemInventory
{
	public List<AHItemInfo> Items = new List<AHItemInfo>();
	public AHInt RandomBoosterSid;

	public static AHItemInventory From(ItemInventory inventory)
	{
		AHItemInventory c = new AHItemInventory();
		foreach (ItemInfo item in inventory.Items)
		{
			c.Items.Add(new AHItemInfo() { Sid = item.Sid, Count = item.Count });
		}
		c.RandomBoosterSid = inventory.RandomBoosterSid;
		return c;
	}
}
