using UnityEngine;

public static class ShapeSpawner
{
	public enum Pattern
	{
		BottomToTop,
	}

	/// <summary>
	/// Lays the shape's items with its bottom at y, centred over sizeX cells from x (the width of
	/// what it replaces), each in the middle of its cell; the level moves them from then on.
	/// BottomToTop lays the bottom row first.
	/// </summary>
	public static void SpawnShape(CCShape shape, float x, float y, int sizeX, Pattern pattern)
	{
		float left = x + (sizeX - shape.Width) * CCShape.Cell * 0.5f;
		for (int row = shape.Rows.Length - 1; row >= 0; --row)
		{
			float itemY = y + (shape.Rows.Length - 1 - row + 0.5f) * CCShape.Cell;
			for (int col = 0; col < shape.Rows[row].Length; ++col)
			{
				if (shape.Rows[row][col] == 'o')
					LevelViewer.Self.MakeManaged(CCSys.Spawn(shape.Prefab, new Vector3(left + (col + 0.5f) * CCShape.Cell, itemY, 0f)));
			}
		}
	}
}
