/*
 * Runs the main menu. On start it unpauses time, forces landscape, hides the exit dialog and, on
 * an Android device outside the editor only, starts several ad networks and preloads
 * interstitials. Each button handler plays a click sound first, then loads the level, quits, shows
 * or hides the exit dialog, or opens a store or social page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class mainmenu : MonoBehaviour
{	public Canvas exitscreen;
	public AudioClip Click;
	
	
	// Use this for initialization
	 void Start () 
	{
		// timeScale persists across scene loads, so this undoes any pause carried into the menu.
		Time.timeScale = 1;
		
		Screen.orientation = ScreenOrientation.LandscapeLeft; 
		
		exitscreen = exitscreen.GetComponent<Canvas>();
		exitscreen.enabled = false;
		
		// Ad networks are set up only on a real Android device; the editor and other platforms
		// skip them.
		if(Application.platform == RuntimePlatform.Android && !UnityEngine.Application.isEditor)
		{
			
			//Unity
			Advertisement.Initialize (Adpack.Unity_ID);
			
			
			//Admob
			admob.Admob.Instance().removeBanner("defaultBanner");
			admob.Admob.Instance().initAdmob(Adpack.AD_MOB_ID, Adpack.AD_MOB_INTERSTITIAL_ID);
			admob.Admob.Instance().loadInterstitial();
			
			
			//Heyzap
			Heyzap.HeyzapAds.Start("HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
			Heyzap.HZInterstitialAd.fetch("default");
				
			//AppLovin
			AppLovin.SetSdkKey(Adpack.apploving);
		    AppLovin.InitializeSdk();
		    AppLovin.SetUnityAdListener(gameObject.name);
		    AppLovin.PreloadInterstitial();
		   
		    
		    
		}
	}
	
	
	
	
	void Update () 
	{
		// On Android the back button arrives as Escape, so pressing back opens the exit dialog.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Exiitscreen();
		}
	}
	
	 public void PlayLevel()
	{
		
		ButtonClickSound();
		if(Application.platform == RuntimePlatform.Android && !UnityEngine.Application.isEditor)
		{	
			// At most one ad is shown, the first network if ready, else the fallback; the level
			// loads either way.
			if (Advertisement.IsReady())
			    Advertisement.Show( );
			else 
			{
		       if(Heyzap.HZInterstitialAd.IsAvailable())
	                   Heyzap.HZInterstitialAd.Show();
		    }
		}
		Application.LoadLevel ("Madlevel");
	}
	public void Exit()
	{
		ButtonClickSound();
		Application.Quit ();
	}
	public void Exiitscreen()
	{
	    ButtonClickSound();
	    
	    if(Application.platform == RuntimePlatform.Android && !UnityEngine.Application.isEditor)
	       {	
	        // The exit dialog opens whether or not either ad was ready.
	        if(AppLovin.HasPreloadedInterstitial()) 
	            AppLovin.ShowInterstitial();
	        else{
	              if (Advertisement.IsReady())
			        Advertisement.Show( );
		      }
	       }
		
	     exitscreen.enabled = true;
	}
	public void noexit()
	{
	 ButtonClickSound();
	    exitscreen.enabled = false;
	}
	public void Rateus()
	{
		ButtonClickSound();
		Application.OpenURL("market://details?id=" + Adpack.PACKAGE_NAME);
	}
	public void more()
	{
		ButtonClickSound();
		Application.OpenURL(Adpack.MORE_APPS_URL);
	}
	public void fb()
	{
		ButtonClickSound();
		Application.OpenURL(Adpack.confunfb);
	}
	public void twitter()
	{
		ButtonClickSound();
		Application.OpenURL(Adpack.confuntwitter);
	}
	void ButtonClickSound()
	{
		// Needs an AudioSource on this object; PlayOneShot lets rapid clicks overlap at 0.7
		// volume.
		GetComponent<AudioSource>().PlayOneShot (Click, 0.7F);
	}
	public void yt()
	{
	     ButtonClickSound();
	     Application.OpenURL("https://www.youtube.com/channel/YOUTUBE_CHANNEL_ID");
	}
}
