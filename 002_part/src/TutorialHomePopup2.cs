/*
 * Plain text popup for tutorial steps. The manager fills it through Show2 and closes it with Hide.
 * Unlike the first popup, closing it does not advance the tutorial.
 */
using UnityEngine;
using Protocol;

public class TutorialHomePopup2 : PopupWindow
{	
	[SerializeField]
	public UILabel					textLabel;

	void Awake()
	{
		textLabel = transform.FindChild("Text").GetComponent<UILabel>();
	}
	
	protected override void Start()
	{
		base.Start();
	}

	public void Show(string textstr)
	{
		base.Show();
		
		textLabel.text = textstr;
	}
		
	public void Show2(string textstr)
	{
		// The text is set after the base show, so the label changes after the popup opens.
		base.Show2(false);
		
		textLabel.text = textstr;
	}
	
	public override void Hide()
	{
		base.Hide();
	}
	
	public override void HideTrue()
	{
		base.HideTrue();
	}

	public void ShowImmediate(string textstr)
	{	
		base.ShowImmediate();
		
		textLabel.text = textstr;		
	}
	
	public override void HideImmediate()
	{
		base.HideImmediate();
	}
}
