/*
 * Holds shared static strings that other scripts read through the class: platform names, share and
 * store links, and a build-target value.
 */
using UnityEngine;
[System.Serializable]
public class SetGlobalValues : MonoBehaviour {

	[System.NonSerialized]
	static public string ANDROID;
	[System.NonSerialized]
	static public string IOS;
	[System.NonSerialized]
	static public string BLACKBERRY10;
	[System.NonSerialized]
	static public string WINDOWSPHONE8;
	[System.NonSerialized]
	static public string KONGREGATE;

	[System.NonSerialized]
	static public string facebookShareUrl="https://www.facebook.com/a10tankbuster";
	[System.NonSerialized]
	static public string twitterShareUrl="https://twitter.com/ValtaTo";
	[System.NonSerialized]
	static public string upgradeUrl="https://play.google.com/store/apps/details?id=com.selrivex.tankbuster";
	[System.NonSerialized]
	static public string rateAppLink="market://details?id=com.selrivex.tankbuster";
	[System.NonSerialized]
	static public string buildTarget=ANDROID;
	
	/// <summary>
	/// The platform names are assigned only here, so they stay null until an instance of this
	/// component has started. Later instances write the same values again.
	/// </summary>
	public virtual void Start() {
		ANDROID = "Android";
		IOS = "iOS";
		BLACKBERRY10 = "Blackberry 10";
		WINDOWSPHONE8 = "Windows Phone";
		KONGREGATE = "Kongregate.com";		
	}
	
	public virtual void Update () {
	}
}
