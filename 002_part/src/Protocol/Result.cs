namespace Protocol
{
	/// <summary>
	/// Reply codes: Success and Unavailable count as success, failures are negative.
	/// </summary>
	public enum Result : short
	{
		Success = 0,
		Unavailable = 1,
		ServerFault = -1,
		ServerDataFault = -2,
		BlockUser = -3,
		Registered = -4,
		RegisteredAlreadyClear = -5,
		FortunePointNotEnough = -10,
		CoinNotEnough = -11,
		DiamondNotEnough = -12,
		EnergyCandyNotEnough = -13,
		MaxLevel = -14,
		NotOwned = -15,
		InvalidRequest = -16,
	}
}
