public class FeverControler
{
	public bool IsIng
	{
		get
		{
			throw new System.NotImplementedException("skeleton");
		}
	}
}
