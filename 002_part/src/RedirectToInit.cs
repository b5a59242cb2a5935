/*
 * Component holding four inspector booleans; it has no behaviour itself.
 */
using UnityEngine;

public class RedirectToInit : MonoBehaviour {
	public bool fastIteration;
	public bool jumpLevel;
	public bool forceToTutorialLevel;
	public bool forceToEventLevel;
}
