/// <summary>
/// A reply carrying the player's booster stacks and held random booster.
/// </summary>
public class ItemInventoryRes : Protocol.Protocol
{
	public ItemInventory Inventory;

	public override ProtocolID ProtocolID { get { return ProtocolID.ItemInventoryRes; } }
}
