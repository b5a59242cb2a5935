/// <summary>
/// Where the run is in GameSystem's sequence: the sheet the level lays next. It starts at the first
/// sheet when a sequence is set and goes round to it after the last.
/// </summary>
public class CCRtSequence
{
	static int mSheet;

	public static CCSequenceDataV2.Sheet Sheet
	{
		get { return GameSystem.Instance.Sequence.Sheets[mSheet]; }
	}

	public static void Begin()
	{
		mSheet = 0;
	}

	public static void NextSheet()
	{
		mSheet = (mSheet + 1) % GameSystem.Instance.Sequence.Sheets.Count;
	}
}
