/// <summary>
/// Wraps one partner table row; PartnerSlot sorts a list of these and shows them.
/// </summary>
public class PartnerSlotData
{
	public SysTable.PARTNER DATA;
}
