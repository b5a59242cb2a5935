using UnityEngine;

public static class NonScaledTime
{
	private static float _deltaTime;
	private static float _fixedDeltaTime;
	private static float _time = 0;

	public static float time { get { return _time; } }
	public static float deltaTime { get { return _deltaTime; } }
	public static float fixedDeltaTime { get { return _fixedDeltaTime; } }

	public static void Update()
	{
		// timeScale이 0이면 나누기 0이 되므로 0으로 처리한다
		// timeScale이 0인 것은 팝업상황으로 판단하는 것에서 출발한다.
		// 만약 리턴값이 0이 아니면 ingameTime 과 시간비율이 (일단은) 같아진다.(그래서 ingameTime 과 다를수 있는 가능성을 제거한다)
		_deltaTime = 0;
		// Dividing by timeScale undoes game speed. For example, 0.01 s at timeScale 0.5 gives 0.02
		// s of real time.
		if (Time.timeScale > 0)
			_deltaTime = Time.deltaTime / Time.timeScale;

		_time += _deltaTime;

		// timeScale이 0이면 나누기 0이 되므로 0으로 처리한다
		// timeScale이 0인 것은 팝업상황으로 판단하는 것에서 출발한다.
		// 만약 리턴값이 0이 아니면 ingameTime 과 시간비율이 (일단은) 같아진다.(그래서 ingameTime 과 다를수 있는 가능성을 제거한다)
		_fixedDeltaTime = 0;
		if (Time.timeScale > 0)
			_fixedDeltaTime = Time.fixedDeltaTime / Time.timeScale;
	}
}
