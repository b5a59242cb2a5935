using UnityEngine;

/// <summary>
/// Spins its object about local Z; the default of -200 degrees per second turns it clockwise.
/// </summary>
public class RotateObj : MonoBehaviour {
	public int mRotSpeed = -200;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.Rotate(new Vector3(0,0,mRotSpeed * Time.deltaTime),Space.Self);
	}
}
