using System.Collections.Generic;
using System.IO;

/// <summary>
/// Shapes by name, read by Init from Sequences/Shapes: one a line, tab-separated: name, item prefab,
/// rows separated by '/'. Get gives null for a name not in it.
/// </summary>
public static class CCShapeSet
{
	static Dictionary<string, CCShape> mShapes = new Dictionary<string, CCShape>();

	public static void Init()
	{
		mShapes.Clear();
		TextReader reader = Helper.LoadTextAsset("Sequences/Shapes");
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			string[] token = line.Split('\t');
			if (token.Length < 3)
				continue;
			mShapes[token[0]] = new CCShape() { Prefab = token[1], Rows = token[2].Split('/') };
		}
	}

	public static CCShape Get(string name)
	{
		CCShape shape;
		mShapes.TryGetValue(name, out shape);
		return shape;
	}
}
