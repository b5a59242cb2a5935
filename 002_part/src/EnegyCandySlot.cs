/// <summary>
/// An energy-candy pack of the shop (a SHOP row of type ENEGYCANDY); shown as a coin pack is.
/// </summary>
public class EnegyCandySlot : CoinSlot
{
}
