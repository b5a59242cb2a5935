using UnityEngine;

/// <summary>
/// "Leave the run?" over the pause window (InGameManager.Quit shows it): Ok leaves for the lobby
/// with nothing gained, Cancel goes back to the pause window.
/// </summary>
public class InGameOutWindow : MonoBehaviour
{
	public static InGameOutWindow Self = null;

	void Awake()
	{
		Self = this;
		gameObject.SetActive(false);
	}

	void Ok()
	{
		InGameManager.Self.GoOutGame();
	}

	void Cancel()
	{
		gameObject.SetActive(false);
	}
}
