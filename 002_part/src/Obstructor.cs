public class Obstructor
{
	public static void MakeAlertMarks()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
