using UnityEngine;

public class Utils {

	/// <summary>
	/// x is measured on an 800-wide design screen; returns it scaled to the real screen's width.
	/// </summary>
	public static float getX(float x)
	{
		return x * Screen.width / 800f;
	}
}
