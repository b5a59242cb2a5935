/*
 * Text popup for tutorial steps, showing one of five arrow variants. Show sets the text and turns
 * on only the chosen arrow. Hide advances the tutorial through the manager, and HideSkip closes
 * the popup without advancing.
 */
using UnityEngine;
using Protocol;

public class TutorialHomePopup : PopupWindow
{
	[SerializeField]
	public UILabel					textLabel;
	
	[SerializeField]
	public GameObject[]				typeObj;
	
	void Awake()
	{
		// The text and the five arrow variants, Type0 to Type4, are children of the popup.
		textLabel = transform.FindChild("Text").GetComponent<UILabel>();
		typeObj = new GameObject[5];
		for(int i = 0; i < typeObj.Length; ++i)
		{
			typeObj[i] = transform.FindChild("Type" + i).gameObject;
		}
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// type picks an arrow from 0 to 4. Any other value throws IndexOutOfRangeException.
	/// </summary>
	public void Show(int type, string textstr)
	{
		base.Show();

		textLabel.text = textstr;
	
		// 타입에 따른 화살표 변경
		for(int i = 0; i < typeObj.Length; ++i)
		{
			typeObj[i].gameObject.SetActive(false);
		}

		typeObj[type].gameObject.SetActive(true);
	}
	 
	public override void Hide()
	{
		base.Hide();
			
		// Closing the popup is what moves a text step on.
		TutorialHomeManager.Instance.TutorialHomeManager_StepNext();
	}
	
	public void HideSkip()
	{
		base.Hide();
	}
	
	public override void HideTrue()
	{
		base.HideTrue();
	}
	
	public override void ShowImmediate()
	{
		base.ShowImmediate();
	}
	
	public override void HideImmediate()
	{
		base.HideImmediate();
	}
}
