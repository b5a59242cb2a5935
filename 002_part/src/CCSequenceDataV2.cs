using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// A level sequence read from Sequences/&lt;name&gt;: sheets the level lays one after another as the
/// run goes. A row places one piece, tab-separated: sheet, kind, prefab (or shape) name, x and y on
/// the sheet, then by kind: ground/water its width; hurdle its HURDLE id and its size in cells
/// (wide, high); shape nothing. A sheet is as long as its ground reaches.
/// </summary>
public class CCSequenceDataV2
{
	public class Piece
	{
		public string Kind;
		public string Name;
		public Vector3 Position;
		public int[] Args;
	}

	public class Sheet
	{
		public float Length;
		public List<Piece> Pieces = new List<Piece>();
	}

	public string Name;
	public List<Sheet> Sheets = new List<Sheet>();

	public static CCSequenceDataV2 Load(string name)
	{
		CCSequenceDataV2 data = new CCSequenceDataV2() { Name = name };
		Dictionary<string, Sheet> sheets = new Dictionary<string, Sheet>();
		TextReader reader = Helper.LoadTextAsset("Sequences/" + name);
		string line;
		while ((line = reader.ReadLine()) != null)
		{
			string[] token = line.Split('\t');
			if (token.Length < 5)
				continue;
			Sheet sheet;
			if (!sheets.TryGetValue(token[0], out sheet))
			{
				sheet = sheets[token[0]] = new Sheet();
				data.Sheets.Add(sheet);
			}
			Piece piece = new Piece() { Kind = token[1], Name = token[2], Position = new Vector3(float.Parse(token[3]), float.Parse(token[4]), 0f), Args = new int[token.Length - 5] };
			for (int i = 0; i < piece.Args.Length; i++)
				piece.Args[i] = int.Parse(token[i + 5]);
			if (piece.Kind == "ground" || piece.Kind == "water")
				sheet.Length = Mathf.Max(sheet.Length, piece.Position.x + piece.Args[0]);
			sheet.Pieces.Add(piece);
		}
		return data;
	}

	/// <summary>
	/// Makes ready what the sheets place: each hurdle prefab gets its Hurdle (HURDLE id, image size)
	/// and the box it is hit by, then every piece's pool is filled, a shape's for each of its items.
	/// </summary>
	public void Precache()
	{
		Dictionary<string, int> counts = new Dictionary<string, int>();
		foreach (Sheet sheet in Sheets)
		{
			foreach (Piece piece in sheet.Pieces)
			{
				string name = piece.Name;
				int count = 1;
				if (piece.Kind == "shape")
				{
					CCShape shape = CCShapeSet.Get(name);
					name = shape.Prefab;
					count = string.Concat(shape.Rows).Split('o').Length - 1;
				}
				else if (piece.Kind == "hurdle")
				{
					GameObject prefab = (GameObject)CCResourceDB.Load(name);
					BoxCollider box = prefab.GetComponent<BoxCollider>();
					box.size = new Vector3(piece.Args[1] * CCShape.Cell, piece.Args[2] * CCShape.Cell, 1f);
					box.center = box.size * 0.5f;
					Hurdle hurdle = prefab.GetComponent<Hurdle>();
					hurdle.SID = piece.Args[0];
					hurdle.resource.imageSizeX = piece.Args[1];
				}
				int held;
				counts.TryGetValue(name, out held);
				counts[name] = held + count;
			}
		}
		foreach (KeyValuePair<string, int> pair in counts)
			CCSys.ReservePool(pair.Key, pair.Value, false);
	}
}
