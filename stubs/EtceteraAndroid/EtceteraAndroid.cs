// Stand-in for the EtceteraAndroid plugin: the phone's dialogs, toasts and e-mail composer. There is
// no phone; the player prints what the phone would show.
using UnityEngine.StandIn;

public static class EtceteraAndroid
{
	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Engine.Log("[phone] review prompt: " + title + " / " + message);
	}
	public static void showProgressDialog(string title, string message) { Engine.Log("[phone] progress dialog: " + title + " / " + message); }
	public static void hideProgressDialog() { Engine.Log("[phone] progress dialog hidden"); }
	public static void showToast(string text, bool useShortDuration) { Engine.Log("[phone] toast: " + text); }
	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Engine.Log("[phone] e-mail composer: to " + toAddress + ", subject " + subject + ", attachment " + attachmentFilePath);
	}
}
