/*
 * Two static helpers, each passing one fixed URL to Application.OpenURL.
 */
using UnityEngine;

public class AGameUtils {

	public static void moreAppsLink()
	{
		Application.OpenURL("market://search?q=pub:Publisher");
	}

	public static void SendFeedbackMail()
	{
		Application.OpenURL("mailto:feedback@example.com?subject=Feedback");
	}
}
