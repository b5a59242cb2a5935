using System.Collections;
using UnityEngine;

/// <summary>
/// The points a take or a smash gives, shown where it happened; each rises for half a second and goes.
/// </summary>
public class PointText : MonoBehaviour
{
	public static PointText Self = null;

	void Awake()
	{
		Self = this;
	}

	public void Show(int point, Vector3 position)
	{
		GameObject go = new GameObject("Point");
		go.transform.parent = transform;
		go.transform.position = position;
		go.AddComponent<UILabel>().text = "+" + point;
		StartCoroutine(Rise(go));
	}

	IEnumerator Rise(GameObject go)
	{
		for (float t = 0f; t < 0.5f; t += Time.deltaTime)
		{
			go.transform.position += Vector3.up * 80f * Time.deltaTime;
			yield return null;
		}
		Destroy(go);
	}
}
