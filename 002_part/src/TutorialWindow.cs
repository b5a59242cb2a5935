/*
 * Tutorial menu: Picture opens the picture gallery and hides this popup, and PlayTutorial sets the
 * tutorial flags and loads "GameLoading".
 */
using UnityEngine;

public class TutorialWindow : PopupWindow
{
    public static TutorialWindow Self = null;
	void Awake()
	{
		Self = this;
	}

	void Picture(){
		TutorialPictureWindow.Self.Show ();
		Hide ();
	}
	
	void PlayTutorial(){
		GameSystem.forceToTutorialLevel = true;
		GameSystem.firstTutorial = false;
		Application.LoadLevel ("GameLoading");
	}
}
