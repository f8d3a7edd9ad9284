/*
 * Holds Android ad-network IDs, contact-mail and store settings as public static fields, and
 * starts the StartApp wrapper when the app runs on Android.
 */
using UnityEngine;

public class AdNetworkID_Android{

	public static string AD_MOB_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public static string AD_MOB_INTERSTITIAL_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";


	public static string HEYZAP_PUBLISHER_ID = "";
	public static string UnityAD_App_id = "";
	//mail to developer
	public static string EMAIL_SUBJECT = "";
	public static string EMAIL_VERSION = "1.0";//version
	public static string EMAIL_ID = "";//developer id to recieve mail fom user
	public static string PACKAGE_NAME = "com.example.miami.gangster.crimeescape";
	public static string leadboltApiKey = "";
	public static string MORE_APPS_URL = "market://search?q=pub:Example+Games";

	private static bool loaded;

	public static void LoadAdNetworks(){
		// On any other platform, including the editor, the call does nothing and leaves loaded
		// unchanged.
		if(Application.platform == RuntimePlatform.Android){
			loaded = true;
			Debug.Log("LoadAdNetworks called");
			// The wrapper is initialized first, then asked to load an ad.
			StartApp.StartAppWrapper.init();
			StartApp.StartAppWrapper.loadAd();
		}
	}
}
