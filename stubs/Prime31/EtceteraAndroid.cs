// Stand-in for the Prime31 Etcetera plugin (Android): alerts, composers, the review prompt and the
// web view print a line. This machine has no SMS composer.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("Alert [" + title + "] " + message + " [" + positiveButton + "]");
	}

	public static bool isSMSComposerAvailable()
	{
		return false;
	}

	public static void showSMSComposer(string body)
	{
		Debug.Log("SMS composer: " + body);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("Email composer to '" + toAddress + "', subject '" + subject + "': " + text);
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Debug.Log("Review prompt [" + title + "] " + message + (isAmazonAppStore ? " (Amazon Appstore)" : " (Google Play)"));
	}

	public static void showWebView(string url)
	{
		Debug.Log("Web view: " + url);
	}
}
