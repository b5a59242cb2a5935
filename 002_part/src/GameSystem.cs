/// <summary>
/// Flags and modes shared across scenes for the whole session.
/// </summary>
public class GameSystem
{
	public enum PlayMode
	{
		Normal,
		Experimental,
	}

	public static readonly GameSystem Instance = new GameSystem();

	public static int ShopShowFlag;
	public static bool fastIteration;
	public static bool jumpLevel;
	public static bool forceToTutorialLevel;
	public static bool forceToTutorialLevel2;
	public static bool forceToEventLevel;

	public static bool isGuestMode;
	public static bool isGuestUser;
	public static UserLoginType userType = UserLoginType.FastUser;
	public static int isNewUser;

	public static bool firstTutorial;
	public static bool Guide;
	public static int leveltutorial;

	// A trial run plays experimentalCharID (and pet experimentalCandymonID) without owning it.
	public static PlayMode playMode = PlayMode.Normal;
	public static int experimentalCharID;
	public static int experimentalCandymonID;
	static int mExperimentalCharCount;

	// Energy candies an event run costs; more than one takes UseEnergyCandy to the event level.
	public static int eventLevelECCount = 2;

	public static int Giftnum;
	public static bool Giftmark;
	// A launch starts the shop badge as a new day does (OutGameManager.Update).
	public static bool shopclose = true;
	public static bool shopclose1 = true;
	public static int charcterhide;
	public static int partnerhide;
	public static bool CharcterFlag;
	public static bool PartnerFlag;
	public static bool newplayergift;
	public static bool candyball;
	public static bool boobin;
	public static bool Walktag;

	public static bool isExperimentalMode
	{
		get { return playMode == PlayMode.Experimental; }
	}

	/// <summary>
	/// Counts the trial character, listed ahead of the owned ones, if one is set.
	/// </summary>
	public static void CheckExperimentalChar()
	{
		mExperimentalCharCount = experimentalCharID > 0 ? 1 : 0;
	}

	public static int GetExperimentalCharCount()
	{
		return mExperimentalCharCount;
	}

	public CCSequenceDataV2 Sequence;

	public void SetSequence(string name)
	{
		Sequence = CCSequenceDataV2.Load(name);
		CCRtSequence.Begin();
	}
}
