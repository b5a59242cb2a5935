/*
 * Requests loading the "Gate" scene every frame while enabled.
 */
using UnityEngine;

public class RetourToGate : MonoBehaviour {
	void Update () {
		Application.LoadLevel("Gate");
	}
}
