/*
 * Opens the device mail client with a support message addressed to the serialized email. The
 * message lists the OS, app version and device model.
 */
using UnityEngine;

using FenviVanScripts;

public class SendEmail : MonoBehaviour {

	[SerializeField]
	private string email;

	[SerializeField]
	private string subject_text;

	[SerializeField]
	[Multiline(8)]
	private string text_body;

	public void SendEmailTO(RectTransform button)
	{
		ELVOVEXAnimationButtonExtension.AnimationBobblePlay(button, () => {

			string sub =  "Support";
			string gameVersion = "Version 9.2.0";
			string deviceOS = DeviceOS();
			string deviceModel = SystemInfo.deviceModel;

			// Replaces the serialized body on every press, using HTML breaks as line separators.
			text_body = "<br /><br />a : " + sub
				+ "<br />b :" + deviceOS
				+ "<br />c : " + gameVersion
				+ "<br />d : " + deviceModel;

			string subject = MyEscapeURL(string.Empty);
			string body = MyEscapeURL(text_body);
			Application.OpenURL("mailto:" + email+ "?subject=" + subject + "&body=" + body);
		});
	}

	string MyEscapeURL (string url)
	{
		// EscapeURL encodes spaces as "+", which mail clients show literally, so "a b" becomes
		// "a+b" and then "a%20b".
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	string DeviceOS()
	{
		return "Android";
	}
}
