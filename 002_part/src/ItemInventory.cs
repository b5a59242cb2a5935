using System.Collections.Generic;

/// <summary>
/// Booster stacks by booster Sid, and the random booster held (a RANDOMBOOSTER row id, 0 for none).
/// </summary>
public class ItemInventory
{
	public List<ItemInfo> Items;
	public int RandomBoosterSid;
}
