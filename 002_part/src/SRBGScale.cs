/*
 * Enlarges a full-screen background by the screen aspect divided by its x/y scale ratio, keeping
 * that ratio. For example, scale 4×3 on a 16:9 screen gets a factor of 1.78/1.33 ≈ 1.33 and
 * becomes 5.33×4.
 */
using UnityEngine;

public class SRBGScale : MonoBehaviour 
{
	void Awake () 
    {
        //根据实际宽高比例与设计时宽高比例，缩放全屏背景适应屏幕不黑边
        Vector3 localScale = transform.localScale;
        float scaleFactor = 0;
        float nWidth = Screen.width;
        float nHeight = Screen.height;
        float nOldWidthScale = localScale.x / localScale.y;
        float nScale = nWidth / nHeight;
        scaleFactor = nScale / nOldWidthScale;
        transform.localScale = new Vector3(localScale.x * scaleFactor, localScale.y * scaleFactor, 0);
    }
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
