/// <summary>
/// A pattern of items (candies or coins) on a grid of Cell-wide cells, laid by ShapeSpawner where a
/// sheet places it or a hurdle turns into it (SysTable.HURDLE HurdleChangeCoin/HurdleChangeCandy).
/// Rows run top to bottom; 'o' is an item, any other character an empty cell.
/// </summary>
public class CCShape
{
	public const float Cell = 40f;

	public string Prefab;
	public string[] Rows;

	public int Width
	{
		get
		{
			int width = 0;
			foreach (string row in Rows)
			{
				if (row.Length > width)
					width = row.Length;
			}
			return width;
		}
	}
}
