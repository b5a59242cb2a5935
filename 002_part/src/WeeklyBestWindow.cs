using UnityEngine;

/// <summary>
/// The run's score to boast of, from the result's boast button; closing it goes on with the
/// result's OK.
/// </summary>
public class WeeklyBestWindow : PopupWindow
{
	public static WeeklyBestWindow Self = null;

	UILabel mScore;

	void Awake()
	{
		Self = this;
		mScore = transform.FindChild("Score").GetComponent<UILabel>();
	}

	public void Show(int score)
	{
		mScore.text = string.Format("{0:N0}", score);
		Show();
	}

	void Ok()
	{
		Hide();
		ResultWindow.Self.Ok();
	}
}
