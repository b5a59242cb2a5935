public static class ShapeSpawner
{
	public enum Pattern
	{
		BottomToTop,
	}

	public static void SpawnShape(CCShape shape, float x, float y, int sizeX, Pattern pattern)
	{
		throw new System.NotImplementedException("skeleton");
	}
}
