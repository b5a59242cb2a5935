/*
 * Popup whose OtoO handler opens GameUrls.o2o in a browser. The other handlers are empty.
 */
using UnityEngine;
using Protocol;

public class QnAWindow : PopupWindow {
	public static QnAWindow Self = null;

	void Awake() {
		Self = this;
	}

	void FAQ() {
	}

	void OtoO() {
		Application.OpenURL(GameUrls.o2o);
	}

	void Service() {
	}

	void PersonalInfo() {
	}
}
