using System;

/// <summary>
/// Energy candy count, and the start of the running refill period.
/// </summary>
public class EnergyCandyInfo
{
	public short myEnergyCandy;
	public int bonusEnergyCandy;
	public DateTime energyCandyCount_date;
	public long Suid;
}
