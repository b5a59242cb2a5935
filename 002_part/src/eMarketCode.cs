/// <summary>
/// The members take the implicit values 0, 1 and 2 in declared order.
/// </summary>
public enum eMarketCode
{
	market_google,
	KK_Store,
	Google_Play,
}
