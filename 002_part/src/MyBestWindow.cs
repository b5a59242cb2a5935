using UnityEngine;

/// <summary>
/// The new best score, shown from the result's OK. Closing it shows how the rank rose: past a
/// friend when the score overtook one, else in the country; both go on with the result's OK.
/// </summary>
public class MyBestWindow : PopupWindow
{
	public static MyBestWindow Self = null;

	UILabel mScore;

	void Awake()
	{
		Self = this;
		mScore = transform.FindChild("Score").GetComponent<UILabel>();
	}

	public override void Show()
	{
		mScore.text = string.Format("{0:N0}", Account.Instance.HighScore);
		base.Show();
	}

	void Ok()
	{
		Hide();
		if (ResultWindow.Self.mRankUp)
		{
			ResultWindow.Self.mRankUp = false;
			RankingUpWindow.Instance.Show();
		}
		else
		{
			Rankingup.Self.Show();
		}
	}
}
