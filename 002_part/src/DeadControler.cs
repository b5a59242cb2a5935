public class DeadControler
{
	public bool IsIng
	{
		get
		{
			throw new System.NotImplementedException("skeleton");
		}
	}
}
