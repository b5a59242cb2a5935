using System.Collections.Generic;

/// <summary>
/// Shapes by name. Init empties the set for the shapes of the run; Get gives null for a name not in it.
/// </summary>
public static class CCShapeSet
{
	static Dictionary<string, CCShape> mShapes = new Dictionary<string, CCShape>();

	public static void Init()
	{
		mShapes.Clear();
	}

	public static CCShape Get(string name)
	{
		CCShape shape;
		mShapes.TryGetValue(name, out shape);
		return shape;
	}
}
