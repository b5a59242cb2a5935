/*
 * Scrolls the run: each frame every managed object moves left by Speed times the frame time, those
 * past x -1000 are removed and unspawned, and inactive ones are only removed. mNextX marks where
 * the next sheet of CCRtSequence starts and shifts left with the world, and whole sheets are laid
 * while it is under 1200, so one frame can lay several.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays the sequence's sheets ahead of the runner and moves what it manages (ground, hurdles,
/// items) left at Speed; what has gone far past the left edge goes back to its pool.
/// </summary>
public class LevelViewer : MonoBehaviour
{
	public static LevelViewer Self = null;

	const float LayAhead = 1200f;
	const float LeftEnd = -1000f;

	public float Speed;
	public List<GameObject> Managed = new List<GameObject>();

	float mNextX;

	void Awake()
	{
		Self = this;
	}

	void Update()
	{
		float dx = Speed * Time.deltaTime;
		// Walks backwards so RemoveAt doesn't skip the entry after the removed one.
		for (int i = Managed.Count - 1; i >= 0; --i)
		{
			GameObject go = Managed[i];
			if (!go.activeSelf)
			{
				Managed.RemoveAt(i);
				continue;
			}
			Vector3 pos = go.transform.position;
			pos.x -= dx;
			go.transform.position = pos;
			if (pos.x < LeftEnd)
			{
				Managed.RemoveAt(i);
				CCSys.Unspawn(go);
			}
		}
		mNextX -= dx;
		while (mNextX < LayAhead)
		{
			Lay(CCRtSequence.Sheet);
			CCRtSequence.NextSheet();
		}
		Obstructor.Process();
	}

	void Lay(CCSequenceDataV2.Sheet sheet)
	{
		foreach (CCSequenceDataV2.Piece piece in sheet.Pieces)
		{
			// Piece positions are relative to the start of their sheet.
			Vector3 pos = piece.Position + new Vector3(mNextX, 0f, 0f);
			switch (piece.Kind)
			{
			case "ground":
			case "water":
				MakeManaged(GroundManager.Self.Spawn(piece.Name, pos, piece.Args[0], piece.Kind == "water" ? Character.Self.WaterLayer : Character.Self.GroundLayer));
				break;
			case "hurdle":
				GameObject go = CCSys.Spawn(piece.Name, pos);
				MakeManaged(go);
				// Moving hurdles are also handed to Obstructor, which Update processes every
				// frame.
				if (piece.Name.StartsWith("movinghurdle_"))
					Obstructor.Alert(go.GetComponent<Hurdle>());
				break;
			case "shape":
				CCShape shape = CCShapeSet.Get(piece.Name);
				ShapeSpawner.SpawnShape(shape, pos.x, pos.y, shape.Width, ShapeSpawner.Pattern.BottomToTop);
				break;
			}
		}
		mNextX += sheet.Length;
	}

	public void MakeManaged(GameObject go)
	{
		if (!Managed.Contains(go))
			Managed.Add(go);
	}

	public void MakeUnmanaged(GameObject go)
	{
		Managed.Remove(go);
	}
}
