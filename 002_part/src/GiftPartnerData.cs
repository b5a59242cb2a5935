/// <summary>
/// A partner given from the candy pool once the player owns mUnlockCount partners.
/// </summary>
public class GiftPartnerData
{
	public int mPid;
	public int mUnlockCount;

	public GiftPartnerData(int pid, int unlockCount)
	{
		mPid = pid;
		mUnlockCount = unlockCount;
	}
}
