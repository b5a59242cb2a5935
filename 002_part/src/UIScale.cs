/*
 * Widens a UI object when the screen aspect ratio is narrower than the object's own x:y scale
 * ratio, and leaves wider screens alone. For example, a scale of 16×9 (1.78) on a 4:3 screen
 * (1.33) gives a factor of 1.33, so x becomes about 21.3.
 */
using UnityEngine;
/// <summary>
/// UIScale.
/// </summary>
public class UIScale : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		Vector3 tpSize = transform.localScale;

		float tpScaleX = 0;
		
		float tpRealWidth = Screen.width;
		float tpRealHeight = Screen.height;


		float tpCurrenWScale = tpSize.x/tpSize.y;
		float tpCurrenRealScale = tpRealWidth/tpRealHeight;
		if(tpCurrenRealScale < tpCurrenWScale)
		{
			tpScaleX = tpCurrenWScale/tpCurrenRealScale;
			Debug.Log( "++++"+ tpScaleX);

			// Only x is stretched, and z is set to 0.
			transform.localScale = new Vector3(tpSize.x*tpScaleX,tpSize.y,0);
		}
	}
}
