/*
 * Acts as a startup object that keeps one instance across scene loads and destroys any copy. It
 * initializes the shared systems and prefs before the ad and purchase managers. It then counts
 * online launches to decide on a rating prompt and reacts to the game regaining focus.
 */
using UnityEngine;
using com.norriria.gameworks;
using System.Collections;
using com.norriria.gameworks.webview;

public class WelletecRec : MonoBehaviour
{
	/// <summary>
	/// Found with FindObjectOfType on first access and then cached. An error is logged if none
	/// exists.
	/// </summary>
	private static WelletecRec _rec = null;
	public static WelletecRec Instance {
		get{
			if (_rec == null) {
				_rec = (WelletecRec)FindObjectOfType (typeof(WelletecRec));
				if (_rec == null) {
					Debug.LogError (typeof(WelletecRec) + "is nothing");
				}
			}
			return _rec;
		}
	}
		
	private static int app_start_times = 0;


	
	void Awake ()
	{
		if (this != Instance) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);

		GameworksSystem.InitAllSystem ();
		// Must come before GameAdManager.Init, which reads the ad-removal pref.
		XPlayerPrefs.Init ();
		GameworksAppRate.Init ();
		StartCoroutine (TryRateStars());
		SingletonMono<GWAppState>.Instance.Initialize ();
		SingletonMono<GWAppState>.Instance.BindEvent_OnGameIsFocused(OnGameRefocused, "WelletecRec->OnGameRefocused");


		SingletonMono<GameAdManager>.Instance.Init();
		GameIAPManager.Init();
	}

	
	IEnumerator TryRateStars()
	{
		// Launches without a network are not counted.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			yield return new WaitForSeconds (0.5f);

			app_start_times = XPlayerPrefs.GetInt ("APPSTART_TIMES", 0);
			app_start_times++;
			ShowWelletecAd();

			// The rating prompt appears on the 4th through 7th online launches.
			if (app_start_times >= 4 && app_start_times < 8) {
				GameworksAppRate.ShowRateApp ();
			}
						
			// Capped at 100 so the stored value stays bounded.
			if (app_start_times > 100) {
				app_start_times = 100;
			}
			
			XPlayerPrefs.SetInt ("APPSTART_TIMES", app_start_times);
			XPlayerPrefs.Save ();
			
			Debug.Log ("app start times" + app_start_times);
		} else {
			yield break;
		}
	}

	
	public static void ShowWelletecAd ()
	{
	}
	bool isShownAd = false;
	int count = 0;
	/// <summary>
	/// Counts focus returns; from the second on, outside the editor, it logs once per session.
	/// </summary>
	void OnGameRefocused()
	{
		count += 1;
		if (!isShownAd && count >= 2) {
			
			if(!Application.isEditor)
			{
				Debug.Log ("OnGameRefocused");
				isShownAd = true;
			}
		}
	}
	
	
	
}
