/*
 * Runs one fishing level from start to finish. It hides every stage object, picks the level from
 * MadLevelManager.MadLevel.arguments, plays the intro cutscene, and then hands control to the
 * player on foot, the boat and the truck in turn. Other scripts read its public objects and raise
 * levelfail or levelup, and Update turns those flags into the fail or success sequence, showing
 * ads along the way. count, the level number minus one, indexes every per-level array. Panels
 * pause the game by setting Time.timeScale to 0, and their buttons set it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;
using Heyzap;
using ChartboostSDK;
public class GameManager : MonoBehaviour {

	public GameObject Cut_Cam,Cam,net_in_boat,player,playerCam,player_arrow,Glass,player_joystick,boat,Cut_panel,boatCam,boat_joystick;
	public GameObject boat_btn,boat_dummy,truck,TruckCam,TruckDummy,drive_btn,easytouch;
	/// <summary>
	/// Level index: L1 gives 0 and L10 gives 9. This script, Boat and the other scripts use it to
	/// pick entries from the arrays below.
	/// </summary>
	public int count;
	int count2;
	public GameObject[] NetPosition,PlayerPositions,PlayerPositions2,Final_destinations,Fish_Catch_Positions,Net,Fish,BoatPositions,TruckOnParticles,fish_in_boat,TruckPositions,EndPositions,loc,level;
	public bool value;
	public GameObject  fail, Load, success, pause;
	/// <summary>
	/// Seconds left; Start sets 200 for each known level, and Update counts it down.
	/// </summary>
	public float time;
	public Image timebar;
	public Canvas RCC;
	public GameObject rate,start;

	int TotalScore;
	public int ScorePoints;
	public Text ScoreText,time_text;
	public AudioClip click,Successound,Failsouind;
	public int s;
	/// <summary>
	/// Flags that other scripts raise for Update to handle once: levelfail from PlayerControler,
	/// levelup from TruckController at the destination.
	/// </summary>
	public bool levelfail,levelup;
	bool levelcompleted;
	


	// Use this for initialization
	void Start () {
		s = 0;
		// Time.timeScale carries over across scene loads, and the result, pause and rate panels
		// leave it at 0.
		Time.timeScale = 1;
		ShowScore ();
		RCC.enabled = false;
		// This shows the inspector value of time; the level branches below set 200, and Update
		// rewrites the text on the first frame.
		time_text.text = ((int)time).ToString ();
		fail.SetActive (false);
		success.SetActive (false);
		Cut_panel.SetActive (false);
		pause.SetActive (false);
		start.SetActive (false);
		Cam.SetActive (false);
		player_joystick.SetActive (false);
		boat_joystick.SetActive (false);
		truck.SetActive (false);
		TruckCam.SetActive (false);
		boat_dummy.SetActive (false);
		boat.SetActive (false);
		Load.SetActive (false);
		boat_btn.SetActive (false);
		drive_btn.SetActive (false);
		boatCam.SetActive (false);
		// PlayerPrefs.GetInt returns 0 when no score has been saved yet.
		TotalScore = PlayerPrefs.GetInt ("TotalScore");

		// Ad networks are set up only on an Android device, not in the editor; every other ad call
		// checks the same condition.
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) 
		{
			Advertisement.Initialize (Adpack.Unity_ID);
			Admob.Instance ().initAdmob(Adpack.AD_MOB_ID,Adpack.AD_MOB_INTERSTITIAL_ID);
			Admob.Instance().showBannerRelative(AdSize.SmartBanner,AdPosition.TOP_CENTER,0,"defaultBanner");
			Admob.Instance().loadInterstitial();
			HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
			HZInterstitialAd.fetch("default");
			AppLovin.SetSdkKey(Adpack.apploving);
			AppLovin.InitializeSdk();
			AppLovin.SetUnityAdListener(this.gameObject.name);
			AppLovin.PreloadInterstitial();
		}

		// Every per-level object starts hidden, and later steps enable only the entry at count.
		for (int i = 0; i < level.Length; i++) {
			level[i].SetActive(false);
		}
		for (int i = 0; i < Fish.Length; i++) {
			Fish[i].SetActive(false);
		}

		for (int i = 0; i < fish_in_boat.Length; i++) {
		fish_in_boat[i].SetActive(false);
		}
		
		for (int i = 0; i < TruckOnParticles.Length; i++) {
			TruckOnParticles[i].SetActive(false);
		}
		
		for (int i = 0; i < Final_destinations.Length; i++) {
			Final_destinations[i].SetActive(false);
		}
		

		
		for (int i = 0; i < Fish_Catch_Positions.Length; i++) {
			Fish_Catch_Positions[i].SetActive(false);
		}
		
		for (int i = 0; i < Net.Length; i++) {
			Net[i].SetActive(false);
		}


		for (int i = 0; i < EndPositions.Length; i++) {
			EndPositions[i].SetActive(false);
		}

		// Each branch sets the 200 s limit and the index count, then starts the cutscene for level
		// count + 1. Controls then hands over to the player once the cutscene ends. If arguments
		// matches no branch, none of this runs and count keeps its inspector value.
		if (MadLevelManager.MadLevel.arguments == "L1") {
			
			time = 200;
			count = 0;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(1,3f);
			StartCoroutine (Controls ());
			player.transform.Rotate (0, 180, 0);
		}
		if (MadLevelManager.MadLevel.arguments == "L2") {
			count=1;
			time = 200;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(2,3f);
			StartCoroutine (Controls ());
		}
		if (MadLevelManager.MadLevel.arguments == "L3"){
			count = 2;
			time = 200;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(3,3f);
			StartCoroutine (Controls ());
			player.transform.Rotate (0,180,0);
			// rates waits 12 s of scaled time. The start panel freezes time at 8.51 s, so the rate
			// panel appears about 3.5 s after startok resumes play.
			StartCoroutine (rates ());
		}
		if (MadLevelManager.MadLevel.arguments == "L4"){
			time = 200;
			count = 3;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(4,3f);
			StartCoroutine (Controls ());
			player.transform.Rotate (0,180,0);
		}
		if (MadLevelManager.MadLevel.arguments == "L5"){
			time =200;
			count = 4;
			count2 = 0;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(5,3f);
			StartCoroutine (Controls ());
		}
		if (MadLevelManager.MadLevel.arguments == "L6"){
			time = 200;
			count = 5;
			count2 = 1;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(6,3f);
			StartCoroutine (Controls());
			player.transform.Rotate (0,180,0);
		}
	   if (MadLevelManager.MadLevel.arguments == "L7"){
			time = 200;
			count = 6;
			count2 = 2;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(7,3f);
			StartCoroutine (Controls());
		}
		if (MadLevelManager.MadLevel.arguments == "L8"){
			time = 200;
			count = 7;
			count2 = 3;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(8,3f);
			StartCoroutine (Controls ());
			player.transform.Rotate (0,180,0);
		}
		if (MadLevelManager.MadLevel.arguments == "L9"){
			time = 200;
			count = 8;
			count2 = 4;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(9,3f);
			StartCoroutine (Controls ());
			player.transform.Rotate (0,180,0);
		}
		if (MadLevelManager.MadLevel.arguments == "L10"){
			time = 200;
			count = 9;
			count2 = 5;
			Cut_Cam.GetComponent<CutsceneManager> ().StartCutscene(10,3f);
			StartCoroutine (Controls ());
			player.transform.Rotate (0,50,0);
		}
	}

	/// <summary>
	/// Ad1..Ad5 each try one ad network and fall back to a second. The 1.5 s scaled delay must
	/// stay below LevelCompleted's 4 s, because once timeScale is 0 the wait never completes.
	/// </summary>
	IEnumerator Ad1(){
		
		// Ad1 tries AppLovin first, then Heyzap.
		yield return new WaitForSeconds(1.5f);
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
		if(AppLovin.HasPreloadedInterstitial())
			AppLovin.ShowInterstitial();
		else if(HZInterstitialAd.IsAvailable())
		{
			HZInterstitialAd.Show();
		}
			
	}
			
	}

	/// <summary>
	/// Ad1's order reversed: Heyzap first, then AppLovin.
	/// </summary>
	IEnumerator Ad3(){
		
		yield return new WaitForSeconds(1.5f);
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			
				
				if(HZInterstitialAd.IsAvailable())
					HZInterstitialAd.Show();
			else if (AppLovin.HasPreloadedInterstitial())
				AppLovin.ShowInterstitial();
	}
		
}
	/// <summary>
	/// Unity Ads first, then AdMob.
	/// </summary>
	IEnumerator Ad2(){
		
		yield return new WaitForSeconds(1.5f);
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			if(Advertisement.IsReady())
				{
					Advertisement.Show();
				}
					
			else if(Admob.Instance().isInterstitialReady()==true)
						Admob.Instance().showInterstitial();
				}
			
		
	}
	/// <summary>
	/// AdMob first, then Unity Ads.
	/// </summary>
	IEnumerator Ad4(){
		
		yield return new WaitForSeconds(1.5f);
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			if(Admob.Instance().isInterstitialReady()==true)
				Admob.Instance().showInterstitial();
			else if(Advertisement.IsReady())
			{
				Advertisement.Show();
			}
			
			
		}
				
	}

	/// <summary>
	/// AppLovin first, then Unity Ads.
	/// </summary>
	IEnumerator Ad5(){
		
		yield return new WaitForSeconds(1.5f);
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			if(AppLovin.HasPreloadedInterstitial())
				AppLovin.ShowInterstitial();
			else if(Advertisement.IsReady())
			{
				Advertisement.Show();
			}
			
			
		}
		
	}




	// Update is called once per frame
	void Update () {
		ShowScore ();
		// The timer only counts down while the game runs, since Time.deltaTime is 0 at timeScale
		// 0, and stops once the level is completed, so that it cannot fail during the success delay.
		if (time > 0 && !levelcompleted) {
			time -= Time.deltaTime;
			time_text.text = ((int)time).ToString ();
		}
			// When the timer reaches 0, the fail panel shows at once and levelfail starts Failed;
			// checking fail.activeSelf keeps this from firing again on later frames.
			if (time <=0 && !fail.activeSelf) {
				
			fail.SetActive (true);
				levelfail =true;
			}
		// Clearing the flag right after starting Failed gives one coroutine per failure, whether
		// the flag came from the timer or from PlayerControler.
		if (levelfail) {
			StartCoroutine (Failed ());
			levelfail = false;	
		}
		// levelup is raised by TruckController at the destination. Each branch clears it so the ad
		// and completion coroutines start once. The ads rotate by level: L1/L6 Ad1, L2/L7 Ad2,
		// and so on.
		if (MadLevelManager.MadLevel.arguments == "L1"&&levelup)  {
			StartCoroutine(Ad1());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		if (MadLevelManager.MadLevel.arguments == "L2"&&levelup) {
			StartCoroutine(Ad2());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		if (MadLevelManager.MadLevel.arguments == "L3"&&levelup) {
			StartCoroutine(Ad3());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		if (MadLevelManager.MadLevel.arguments == "L4"&&levelup) {
			StartCoroutine(Ad4());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}

		if (MadLevelManager.MadLevel.arguments == "L5"&&levelup) {
			StartCoroutine(Ad5());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		if (MadLevelManager.MadLevel.arguments == "L6"&&levelup) {
			StartCoroutine(Ad1());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		if (MadLevelManager.MadLevel.arguments == "L7"&&levelup) {
			StartCoroutine(Ad2());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		if (MadLevelManager.MadLevel.arguments == "L8"&&levelup) {
			StartCoroutine(Ad3());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		if (MadLevelManager.MadLevel.arguments == "L9"&&levelup) {
			StartCoroutine(Ad4());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		if (MadLevelManager.MadLevel.arguments == "L10"&&levelup) {
			StartCoroutine(Ad5());
			StartCoroutine(LevelCompleted());
			levelup = false;
		}
		
		}
	/// <summary>
	/// Success takes 4 s of scaled time: the sound plays now, then the panel, the 500 points, the
	/// saved progress and the frozen time follow.
	/// </summary>
	public IEnumerator LevelCompleted ()
	{	
		levelcompleted = true;
		GetComponent<AudioSource>().PlayOneShot(Successound,1.0f);
		yield return new WaitForSeconds (4f);
		success.SetActive (true);
		// UpdateScore must come first, because MarkLevelCompleted saves ScorePoints, which only
		// UpdateScore copies from TotalScore. With 1200 saved before, 1700 is written.
		UpdateScore (500);
		MarkLevelCompleted ();
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Update calls this every frame, so ScoreText always mirrors TotalScore.
	/// </summary>
	public void ShowScore ()
	{
		ScoreText.text = TotalScore.ToString ();
	}


	/// <summary>
	/// Adds to the running total and copies it into ScorePoints for saving; nothing is written to
	/// PlayerPrefs here.
	/// </summary>
	public void UpdateScore (int scr)
	{
		TotalScore = TotalScore + scr;
		ScorePoints = TotalScore;
		ScoreText.text = TotalScore.ToString ();
		
	}




	/// <summary>
	/// Marks the current level completed in the MadLevelManager profile and stores the score as the
	/// TotalScore that Start reads next time.
	/// </summary>
	public void MarkLevelCompleted ()
	{
		MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		PlayerPrefs.SetInt ("TotalScore", ScorePoints);
	}


	/// <summary>
	/// The sound plays at once, and the panel follows 1.5 s later with time frozen.
	/// </summary>
	IEnumerator Failed (){
		GetComponent<AudioSource>().PlayOneShot(Failsouind,1.0f);
		yield return new WaitForSeconds(1.5f);
		fail.SetActive(true);
		Time.timeScale = 0;
	}

	IEnumerator rates(){
		yield return new WaitForSeconds(12f);
		rate.SetActive (true);
		Time.timeScale = 0;
	}
	/// <summary>
	/// Runs 0.5 s after Controls fires; time stays frozen until startok.
	/// </summary>
	IEnumerator ShowStartPanel(){
		yield return new WaitForSeconds(0.5f);
		start.SetActive (true);
		Time.timeScale = 0;
	}
	public void ButtonClick()
	{
		GetComponent<AudioSource>().PlayOneShot (click, 1.0F);
	}

	/// <summary>
	/// Answers the Load panel that Boat's wait coroutine shows with time frozen. It resumes time,
	/// clears this level's fish, net and net camera, and gives back the boat controls with the
	/// catch now shown in the boat.
	/// </summary>
	public void LoadOk(){

		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			if(HZInterstitialAd.IsAvailable())
				HZInterstitialAd.Show();
		}
		Load.SetActive (false);
		Time.timeScale = 1;

		Fish [count].SetActive (false);
		Cam.SetActive (false);
		net_in_boat.SetActive (false);
		Net [count].SetActive (false);
		s= 1;
		boatCam.SetActive (true);
		boat_joystick.SetActive (true);
		fish_in_boat [count].SetActive (true);
	}
	/// <summary>
	/// 8.01 s lets CutsceneManager's 8 s timer finish first; the player is placed now, and the
	/// start panel follows 0.5 s later.
	/// </summary>
	IEnumerator Controls(){
		yield return new WaitForSeconds (8.01f);
		StartCoroutine (ShowStartPanel ());
		PlayerOn ();

	}
	
	
	/// <summary>
	/// Puts the player and the boat dummy at this level's spots and shows the catch area.
	/// PlayerControler then shows boat_btn while the player stays in a "Stay" trigger.
	/// </summary>
	public void PlayerOn(){
		
			Cut_panel.SetActive (false);
			playerCam.SetActive (true);
			player_joystick.SetActive (true);
			player.SetActive (true);
			player.transform.position = PlayerPositions [count].transform.position;
			boat_dummy.SetActive (true);
			boat_dummy.transform.position = BoatPositions [count].transform.position;
			Fish_Catch_Positions [count].SetActive (true);
		// In L9 the dummy is turned around; BoatOn adds its own turn to the real boat.
		if (MadLevelManager.MadLevel.arguments == "L9") {
			boat_dummy.transform.Rotate(0,180,0);
		}

	}
	
	
	
	public void MainMenu()
	{	ButtonClick();
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			if (HZInterstitialAd.IsAvailable())
				HZInterstitialAd.Show();
			else if(Admob.Instance().isInterstitialReady()==true)
				Admob.Instance().showInterstitial();
			
		}
				Application.LoadLevel ("MainMenu");

	}


	public void Restart()
	{
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			if(AppLovin.HasPreloadedInterstitial())
				AppLovin.ShowInterstitial();
			else if (HZInterstitialAd.IsAvailable())
				HZInterstitialAd.Show();
		}
		ButtonClick();
		// Reloads the current scene, so Start resets every object and the timer.
		Application.LoadLevel (Application.loadedLevel);

	}

	public void Resume()
	{
		ButtonClick();
		pause.SetActive (false);
		Time.timeScale = 1;
	}
	public void Pause()
	{
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor) {
			if (HZInterstitialAd.IsAvailable())
				HZInterstitialAd.Show();
			else if(Admob.Instance().isInterstitialReady()==true)
				Admob.Instance().showInterstitial();
			
		}
		ButtonClick();
		// Freezing scaled time also holds the countdown and every WaitForSeconds delay until
		// Resume sets it back to 1.
		Time.timeScale = 0;
		pause.SetActive (true);
	

	}

	/// <summary>
	/// Closes the rate panel, restores time and opens the store page for Adpack.PACKAGE_NAME.
	/// </summary>
	public void Rateus()
	{
		ButtonClick();
		rate.SetActive (false);
		Time.timeScale = 1;
		Application.OpenURL ("market://details?id="+Adpack.PACKAGE_NAME);
		
	}

	public void Next()
	{	
		ButtonClick();
		Application.LoadLevel ("Madlevel");
	}
	
	/// <summary>
	/// Switches from walking to the boat: the boat takes the dummy's position, the walking controls
	/// go off, and the fish and truck marker for count are shown.
	/// </summary>
	public void BoatOn(){
		Fish [count].SetActive (true);
		TruckOnParticles [count].SetActive (true);
		boat_btn.SetActive (false);
		playerCam.SetActive (false);
		player_joystick.SetActive (false);
		boat_dummy.SetActive (false);
		player.SetActive (false);
		boatCam.SetActive (true);
		boat_joystick.SetActive (true);
		boat.SetActive (true);
		Glass.SetActive (true);
		
		boat.transform.position = boat_dummy.transform.position;
		// These turns are relative and add to any turn the boat already has. If Boat.Start has
		// already turned GM.boat, L2's -90 and this +90 cancel out, and in L3 the two 180 turns
		// make a full turn.
		if (MadLevelManager.MadLevel.arguments == "L2") {
			boat.transform.Rotate(0,90,0);
		}
		if (MadLevelManager.MadLevel.arguments == "L9" || MadLevelManager.MadLevel.arguments == "L3") {
			boat.transform.Rotate(0,180,0);
		}
		
	}
	
	
	/// <summary>
	/// Switches to driving: it enables the RCC canvas, places the truck at this level's spot, and
	/// shows the destination that TruckController looks for to raise levelup.
	/// </summary>
	public void TruckOn(){
		RCC.enabled = true;
		TruckOnParticles [count].SetActive (false);
		Final_destinations [count].SetActive (true);
		drive_btn.SetActive (false);
		playerCam.SetActive (false);
		player_joystick.SetActive (false);
		boat_joystick.SetActive (false);
		player.SetActive (false);
		s = 1;
		TruckCam.SetActive (true);
		TruckDummy.SetActive (false);
		truck.SetActive (true);
		truck.transform.position = TruckPositions [count].transform.position;

		if (MadLevelManager.MadLevel.arguments == "L3") {
			truck.transform.Rotate (0,180,0);
		}
		
	}
	
	
	
	
	
	/// <summary>
	/// Closes the start panel shown by ShowStartPanel and restores normal time.
	/// </summary>
	public void startok()
	{
		ButtonClick ();
		// This Chartboost call is made on every platform, while the other ad calls run only on
		// Android.
		Chartboost.showInterstitial(CBLocation.HomeScreen);
		Time.timeScale = 1;
		start.SetActive (false);
	}
	
	/// <summary>
	/// Closes the rate panel from rates without opening the store and restores normal time.
	/// </summary>
	public void norate()
	{
		ButtonClick();
		rate.SetActive (false);
		Time.timeScale = 1;
		
	}

	public void Exit()
	{	
		ButtonClick();
		Application.LoadLevel ("Madlevel");
	}

	
}
