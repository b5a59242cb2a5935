public class CCRtSequence
{
	public static void NextSheet()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
