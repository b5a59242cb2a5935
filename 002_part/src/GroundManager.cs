public class GroundManager
{
	public static GroundManager Self;

	public GroundManager()
	{
		Self = this;
	}

	public void Clear()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
