public class JetBubbleControler
{
	public bool IsIng
	{
		get
		{
			throw new System.NotImplementedException("skeleton");
		}
	}
}
