public class SwimControler
{
	public void SetDive()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
