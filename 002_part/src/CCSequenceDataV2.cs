public class CCSequenceDataV2
{
	public void Precache()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
