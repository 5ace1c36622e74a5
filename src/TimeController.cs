using UnityEngine;

/// <summary>
/// The level clock. It counts levelTime down while the level runs; at zero the time is over and the
/// time's-up dialog shows.
/// </summary>
public class TimeController : MonoBehaviour {

	public static bool isTimeOver;
	public static bool isGamePaused;
	public float levelTime = 120f;

	void Awake()
	{
		// Both flags are static, so a level loaded after a success or time-up starts them cleared.
		isTimeOver = false;
		isGamePaused = false;
	}

	void Update()
	{
		if (!isTimeOver && !isGamePaused)
		{
			levelTime -= Time.deltaTime;
			if (levelTime <= 0)
			{
				levelTime = 0;
				isTimeOver = true;
				Camera.main.GetComponent<GameDialogs>().Dia_TimesUp();
			}
		}
	}
}
