/*
 * Eight-page swipe gallery of tutorial pictures. Page i sits at panel x = −649 × i, and each radio
 * checkbox mirrors the current page. The window is hidden by moving it to y −10000 and
 * deactivating it, and Hide also leaves the game when the tutorial scenes are loaded.
 */
using UnityEngine;

public class TutorialPictureWindow : MonoBehaviour {
	UIDraggablePanel mDraggablePanel;
	UICheckbox[] mUICheckboxs;
	public static TutorialPictureWindow Self = null;
	
	void Awake()
	{
		Self = this;
	}
	
	void Start () {
		mDraggablePanel = transform.Find ("List").GetComponent<UIDraggablePanel>();
		mDraggablePanel.onDragFinished += OnDragFinished;
		transform.Find("List/UIGrid").GetComponent<UICenterOnChild>().onFinished = OnDragFinished;
		// Requires children RadioBtns/0 to RadioBtns/7, which are looked up by index.
		mUICheckboxs = new UICheckbox[8];
		for (int index=0;index<mUICheckboxs.Length;index++){
			mUICheckboxs[index] = transform.Find("RadioBtns/"+index).GetComponent<UICheckbox>();
		}
		
		// Start deactivates the window itself, so it stays hidden until Show is called.
		transform.localPosition = new Vector3(0,-10000,-90);
		gameObject.SetActive (false);
	}
	
	void OnDragFinished()
    {
		int index = GetPictureIndex();
		// Drag snapping updates pages 0 to 7, one radio button each.
		if (index >= 0 && index <= 7){
			mUICheckboxs[index].isChecked = true;
		}
	}	

	public void Show()
    {
		transform.localPosition = new Vector3(0,0,-90);
		mUICheckboxs[0].isChecked = true;
		gameObject.SetActive (true);
	}

	void HideButton (){
		Hide();
	}
	
	void Hide()
    {
		transform.localPosition = new Vector3(0,-10000,-90);
		gameObject.SetActive (false);

        if (Application.loadedLevelName == "Tutorial" || Application.loadedLevelName == "Tutorial2")
        {
            InGameManager.Self.GoOutGame(true);
        }
	} 
	
	void Picture(){
		Hide();
	}
	
	int GetPictureIndex(){
		// Divides the panel's x by the page width and truncates toward zero. For example, x −1298
		// gives page 2, and x −1000 gives 1.
		return -(int)((((Component)mDraggablePanel).transform.localPosition.x) / 649);
	}
	
	void Check(object obj){
		Object o = obj as Object;
		// The sender's name must parse as an integer, and the radio buttons are named "0" to "7".
		int index = int.Parse(o.name);			
		SetPicture (index);
	}

	void SetPicture(int index)
    {
		if (index >= 0 && index <= 7)
        {
			float x = -(649*index);
			// The spring moves the panel to page index with strength 20.
			SpringPanel.Begin (((Component)mDraggablePanel).gameObject, new Vector3(x,0,0), 20);
			mUICheckboxs[index].isChecked = true;
		}
	}

	void Prev(){
		int index = GetPictureIndex()-1;
		// Wrapping from page 0 first moves the panel to −5841, which is 9 × 649, one page beyond
		// page 7. The spring then slides back onto page 7. The clip centre is set to the opposite
		// of the panel's x, so the visible area stays in place.
		if (index < 0){
			index = 7;
			((Component)mDraggablePanel).transform.localPosition = new Vector3(-5841,0,0);
			mDraggablePanel.panel.clipRange = new Vector4(5841,0,646,0);
		}
		SetPicture (index);
	}
	
	void Next(){
		int index = GetPictureIndex()+1;
		// Wrapping past page 7 moves the panel to +649, one page before page 0, so the spring
		// slides forward onto page 0.
		if (index > 7){
			((Component)mDraggablePanel).transform.localPosition = new Vector3(649,0,0);
			mDraggablePanel.panel.clipRange = new Vector4(-649,0,646,0);
			index = 0;
		}
		SetPicture (index);
	}
}
