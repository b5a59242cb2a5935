/*
 * Caches the Text sprite of a window that starts hidden and is reached through Self.
 */
using UnityEngine;

public class ResumCountWindow : MonoBehaviour
{
	public UISprite mText;
	public static ResumCountWindow Self;
	
	void Awake()
	{
		Self = this;
		mText = transform.FindChild("Text").GetComponent<UISprite>();
		gameObject.SetActive(false);
	}
}
