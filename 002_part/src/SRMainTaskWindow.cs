/*
 * Main-task popup. Show hides the empty marker, opens the window and marks every task slot for
 * redraw; ResetAll calls ShowEmpty back when there are no tasks.
 */
using UnityEngine;
using LitJson;

public class SRMainTaskWindow : PopupWindow 
{
	public static SRMainTaskWindow Self = null;
	public GameObject empty;
	
	void Awake()
	{
		Self = this;
		empty = transform.FindChild("empty").gameObject;
	}

	void Start () 
	{
		base.Start();
	}
	
	public void Show()
	{
		empty.SetActive(false);
		base.Show();
		SRMainTaskSlot.ResetAll();
	}
	
	public void ShowEmpty()
	{
		empty.SetActive(true);
	}
	
	void Update () 
	{
	
	}
	
	public void Hide()
	{
		base.Hide();
	}
}
