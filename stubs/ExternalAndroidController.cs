// A plain stand-in for the bridge to the Android side, its ads and its more-games page.
using UnityEngine;

public class ExternalAndroidController : MonoBehaviour {
	public static ExternalAndroidController Inter;

	private void Awake (){
		Inter = this;
	}

	public void ObAd (string type = "interstitial"){
		Debug.Log ("ObAd " + type);
		if (type == "video") {
			// Watched at once, and reported back as Android does.
			gameObject.SendMessage ("OnShowVideoCallBack");
		}
	}

	public void UserDefined (string key, string value){
		Debug.Log ("UserDefined " + key + " " + value);
	}
}
