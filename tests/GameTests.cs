/*
 * Plays the game through Scenes.Step with the same step strings as the command line, and captures
 * Console output so that ad checks, sounds and scene loads can be asserted in order. The
 * constructor sends the console to a fresh writer, resets the time scale and reopens the main menu
 * before each test. Tests run one at a time because the engine's object lists, Time, PlayerPrefs
 * and the console are static and shared by every test. PlayerPrefs is never cleared, so a test
 * that reads the score or a level's completed flag sets those keys first. Reach replays the shared
 * Path up to a chosen step; the helpers then check visibility, distance, facing and compass
 * heading.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's jobs, played through the example's scenes and the engine stand-in's frame loop.</summary>
public class GameTests
{
	/// <summary>A level played as far as the truck's delivery.</summary>
	static readonly string[] Path = { "wait:9", "startok", "player:OnTriggerStay:Stay", "BoatOn", "wait:0.02",
		"boat:OnTriggerEnter:stop", "wait:3.1", "LoadOk", "boat:OnTriggerEnter:End", "player:OnTriggerStay:TruckPosition",
		"TruckOn", "wait:0.04", "truck:OnTriggerEnter:Destination", "wait:5" };

	/// <summary>
	/// xUnit builds a new GameTests for each test, so each test reads only its own output.
	/// </summary>
	readonly StringWriter output = new();

	public GameTests()
	{
		Console.SetOut(output);
		// A test that ends paused leaves timeScale at 0, and every later frame would then get
		// deltaTime 0.
		Time.timeScale = 1;
		// Loading MainMenu clears the objects, behaviours and coroutines that the last test left
		// behind.
		Scenes.Open();
	}

	/// <summary>
	/// Rebuilt from the writer on each read, so it always holds everything printed so far.
	/// </summary>
	string Out => output.ToString();

	static void Play(params string[] steps)
	{
		foreach (var step in steps) Scenes.Step(step);
	}

	/// <summary>
	/// Plays the level step, then Path up to and including lastStep: "BoatOn" is at index 3, so
	/// Path[..4] plays four steps; a step missing from Path gives IndexOf -1 and plays none.
	/// </summary>
	static GameManager Reach(string level, string lastStep)
	{
		Play(level);
		Play(Path[..(Array.IndexOf(Path, lastStep) + 1)]);
		// The Path steps load no scene, so this is the GameManager of the level that the level
		// step loaded.
		return Scenes.GM;
	}

	/// <summary>
	/// Each search starts after the previous match, so the lines must appear in this order without
	/// overlapping; other output may lie between them.
	/// </summary>
	void InOrder(params string[] lines)
	{
		int at = 0;
		foreach (var line in lines)
		{
			at = Out.IndexOf(line, at);
			Assert.True(at >= 0, line + " is not said in this order");
			at += line.Length;
		}
	}

	/// <summary>
	/// "ads: AppLovin.HasPreloadedInterstitial false" becomes "AppLovin.HasPreloadedInterstitial",
	/// and the calls are joined with ", " in the order they were printed.
	/// </summary>
	string AdsAsked() => string.Join(", ", Out.Split('\n').Where(l => l.StartsWith("ads: ")).Select(l => l[5..].Replace(" false", "")));

	static void Shown(bool shown, params GameObject[] objects) => Assert.All(objects, o => Assert.Equal(shown, o.activeSelf));
	static void Near(GameObject a, GameObject b, float within = 0.01f) => Assert.True((a.transform.position - b.transform.position).magnitude < within, a.name + " is not at " + b.name);

	static void Faces(GameObject o, Vector3 point)
	{
		Vector3 f = o.transform.forward, d = point - o.transform.position;
		// The cosine between forward and the direction to the point must exceed 0.999, which
		// allows about 2.6 degrees of error.
		Assert.True((f.x * d.x + f.y * d.y + f.z * d.z) / d.magnitude > 0.999f, o.name + " does not face " + point);
	}

	/// <summary>
	/// A compass bearing in the x-z plane: 0 along +z and 90 along +x, rounded to whole degrees; x
	/// = -1, z = 0 gives -90, and adding 360 then taking mod 360 gives 270.
	/// </summary>
	static float Degrees(float x, float z) => (MathF.Round(MathF.Atan2(x, z) * 180 / MathF.PI) + 360) % 360;
	static float Yaw(GameObject o) => Degrees(o.transform.forward.x, o.transform.forward.z);

	[Fact]
	public void The_menu_opens_at_normal_speed_in_landscape_with_the_exit_dialog_hidden_and_the_ads_set_up()
	{
		// Set to the opposite values first, so the asserts prove that the menu itself sets speed 1
		// and landscape.
		Time.timeScale = 0;
		Screen.orientation = ScreenOrientation.Portrait;
		Play("wait:0.02");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(Scenes.Menu.exitscreen.enabled);
		InOrder("Advertisement.Initialize", "Admob.initAdmob", "Admob.loadInterstitial", "HeyzapAds.Start", "AppLovin.InitializeSdk", "AppLovin.PreloadInterstitial");
	}

	[Fact]
	public void Play_clicks_asks_unity_ads_then_heyzap_and_loads_the_level_select()
	{
		Play("wait:0.02", "PlayLevel");
		InOrder("sound: Click", "Advertisement.IsReady", "HZInterstitialAd.IsAvailable", "Application.LoadLevel Madlevel");
		// Index 1 is "Madlevel" in the scene list that Scenes.Open sets.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void The_back_key_asks_applovin_then_unity_ads_and_opens_the_exit_dialog_which_closes_or_quits()
	{
		Play("wait:0.02", "Escape");
		InOrder("AppLovin.HasPreloadedInterstitial", "Advertisement.IsReady");
		Assert.True(Scenes.Menu.exitscreen.enabled);
		Play("noexit");
		Assert.False(Scenes.Menu.exitscreen.enabled);
		// Escape reopens the dialog that noexit closed, so Exit has a dialog to act on.
		Play("Escape", "Exit");
		Assert.Contains("Application.Quit", Out);
	}

	[Fact]
	public void The_links_open_their_urls()
	{
		Play("wait:0.02", "Rateus", "more", "fb", "twitter", "yt");
		InOrder("OpenURL market://details?id=" + Adpack.PACKAGE_NAME, "OpenURL " + Adpack.MORE_APPS_URL,
			"OpenURL " + Adpack.confunfb, "OpenURL " + Adpack.confuntwitter, "OpenURL https://www.youtube.com/channel/");
	}

	[Fact]
	public void A_level_starts_with_its_count_the_full_time_its_objects_hidden_its_cutscene_and_the_saved_score()
	{
		// Saved before the level loads, so the level's Start reads it for the score text.
		PlayerPrefs.SetInt("TotalScore", 700);
		Play("L2", "wait:0.02");
		var gm = Scenes.GM;
		// L2 gives count 1, one less than the level's number, and one frame of 0.02 s has already
		// come off the 200 s clock.
		Assert.Equal(1, gm.count);
		Assert.Equal(200 - 0.02f, gm.time, 0.001f);
		Shown(false, new[] { gm.level, gm.fish_in_boat, gm.TruckOnParticles, gm.Final_destinations, gm.Fish_Catch_Positions, gm.Net, gm.EndPositions }.SelectMany(a => a).ToArray());
		Assert.Equal(new[] { gm.Fish[1] }, gm.Fish.Where(f => f.activeSelf));
		// Scenes puts each initialPoint 10 up and 40 back from its actor, so this shows that L2
		// picked cutscene entry 1.
		Near(gm.Cut_Cam, gm.Cut_Cam.GetComponent<CutsceneManager>().scene[1].initialPoint, 0.5f);
		Assert.Equal("700", gm.ScoreText.text);
	}

	[Fact]
	public void The_cutscene_types_its_text_circles_the_levels_actor_and_switches_off_after_8_seconds()
	{
		const string text = "Catch The Fishes In The Fish Net ,Transfer In Water Tank & Transport To Fish Farm.";
		Play("L3", "wait:0.5");
		var gm = Scenes.GM;
		var cut = gm.Cut_Cam.GetComponent<CutsceneManager>();
		var actor = cut.scene[2].actor.transform.position;
		Shown(true, gm.Cut_panel, gm.Fish[2]);
		Assert.InRange(cut.cut_text.text.Length, 1, 20);
		Assert.StartsWith(cut.cut_text.text, text);
		Faces(gm.Cut_Cam, actor);
		// Bearing from the actor to the camera, taken in the x-z plane so that height plays no
		// part.
		var bearing = gm.Cut_Cam.transform.position - actor;
		Play("wait:4");
		Assert.Equal(text, cut.cut_text.text);
		var now = gm.Cut_Cam.transform.position - actor;
		// After 4 s the bearing is 40 degrees smaller; the difference is taken mod 360 so the
		// direction of the turn counts.
		Assert.Equal(40, (Degrees(bearing.x, bearing.z) - Degrees(now.x, now.z) + 360) % 360, 2);
		// 0.5 + 4 + 3.4 = 7.9 s, so the camera is still on; 0.2 s more reaches 8.1 s, past the 8 s
		// mark.
		Play("wait:3.4");
		Assert.True(gm.Cut_Cam.activeSelf);
		Play("wait:0.2");
		Assert.False(gm.Cut_Cam.activeSelf);
	}

	[Fact]
	public void After_the_cutscene_the_player_and_boat_stand_at_the_level_start_then_the_start_panel_pauses()
	{
		Play("L1", "wait:8.3");
		var gm = Scenes.GM;
		Near(gm.player, gm.PlayerPositions[0]);
		Near(gm.boat_dummy, gm.BoatPositions[0]);
		Shown(true, gm.Fish_Catch_Positions[0], gm.playerCam, gm.player_joystick);
		Shown(false, gm.start, gm.Cut_panel);
		// 8.3 + 0.5 = 8.8 s: the start panel is up and has set timeScale to 0.
		Play("wait:0.5");
		Shown(true, gm.start);
		Assert.Equal(0, Time.timeScale);
		Play("startok");
		Shown(false, gm.start);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Chartboost.showInterstitial", Out);
	}

	[Fact]
	public void The_timer_counts_down_holds_while_paused_and_at_zero_fails_the_level_once()
	{
		var gm = Reach("L1", "startok");
		Play("wait:100");
		Assert.Equal("91", gm.time_text.text);
		// While paused, each frame has deltaTime 0, so the display holds at 91.
		Play("Pause", "wait:10");
		Assert.Equal("91", gm.time_text.text);
		// This runs the clock to zero: the fail panel shows at once, while the pause follows only
		// 1.5 s later.
		Play("Resume", "wait:91.5");
		Shown(true, gm.fail);
		Assert.Equal(1, Time.timeScale);
		Play("wait:1.5");
		Assert.Equal(0, Time.timeScale);
		// Exactly one fail sound, so reaching zero fails the level only once over the remaining
		// frames.
		Assert.Single(Out.Split('\n'), l => l == "sound: Failsouind");
	}

	[Fact]
	public void Zones_show_their_button_leaving_any_zone_hides_both_and_water_fails()
	{
		var gm = Reach("L1", "startok");
		Play("player:OnTriggerStay:Stay", "player:OnTriggerStay:TruckPosition");
		Shown(true, gm.boat_btn, gm.drive_btn);
		// Leaving a zone tagged only Water still hides both buttons.
		Play("player:OnTriggerExit:Water");
		Shown(false, gm.boat_btn, gm.drive_btn);
		Play("player:OnCollisionEnter:Water", "wait:1.4");
		Assert.Contains("sound: Failsouind", Out);
		Shown(false, gm.fail);
		Play("wait:0.2");
		Shown(true, gm.fail);
		Assert.Equal(0, Time.timeScale);

		// Reach loads L1 again, so the second half starts from a fresh scene.
		gm = Reach("L1", "startok");
		Play("player:OnTriggerEnter:Water");
		Shown(true, gm.fail);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Boat_on_puts_the_boat_at_the_dummy_with_its_camera_and_the_catch_shown()
	{
		var gm = Reach("L1", "BoatOn");
		Near(gm.boat, gm.BoatPositions[0]);
		Shown(true, gm.boat, gm.boatCam, gm.boat_joystick, gm.Fish[0], gm.TruckOnParticles[0], gm.Glass);
		Shown(false, gm.player, gm.boat_dummy, gm.playerCam, gm.boat_btn);
	}

	[Fact]
	public void The_net_zone_shows_the_net_then_the_load_panel_pauses_and_load_ok_puts_the_fish_in_the_boat()
	{
		var gm = Reach("L1", "boat:OnTriggerEnter:stop");
		Shown(false, gm.Fish_Catch_Positions[0], gm.boatCam, gm.boat_joystick);
		Shown(true, gm.EndPositions[0], gm.Net[0], gm.Cam);
		Near(gm.Cam, gm.NetPosition[0], 0.1f);
		// Load panel appears between 2.9 and 3.1 s after the net zone.
		Play("wait:2.9");
		Shown(false, gm.Load);
		Play("wait:0.2");
		Shown(true, gm.Load);
		Assert.Equal(0, Time.timeScale);
		Play("LoadOk");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, gm.s);
		Shown(false, gm.Load, gm.Net[0], gm.Cam, gm.Fish[0]);
		Shown(true, gm.fish_in_boat[0], gm.boatCam, gm.boat_joystick);
	}

	[Fact]
	public void At_the_shore_the_player_and_truck_dummy_wait_and_truck_on_drives_to_the_destination()
	{
		var gm = Reach("L1", "boat:OnTriggerEnter:End");
		Shown(false, gm.boat, gm.EndPositions[0]);
		Shown(true, gm.player, gm.TruckDummy, gm.player_arrow, gm.playerCam);
		Near(gm.player, gm.PlayerPositions2[0]);
		Near(gm.TruckDummy, gm.TruckPositions[0]);
		Play("player:OnTriggerStay:TruckPosition", "TruckOn");
		Assert.True(gm.RCC.enabled);
		Shown(true, gm.truck, gm.TruckCam, gm.Final_destinations[0]);
		Shown(false, gm.player, gm.TruckDummy, gm.drive_btn, gm.TruckOnParticles[0]);
		Near(gm.truck, gm.TruckPositions[0]);
	}

	[Fact]
	public void Delivery_freezes_the_truck_circles_it_then_adds_500_to_the_saved_score_and_marks_the_level()
	{
		// Set to known values so that the later 2000 and completed flag come from this delivery
		// alone.
		PlayerPrefs.SetInt("TotalScore", 1500);
		PlayerPrefs.SetInt("Level 1_completed", 0);
		var gm = Reach("L1", "truck:OnTriggerEnter:Destination");
		var truck = gm.truck.GetComponent<TruckController>();
		Assert.Equal(RigidbodyConstraints.FreezeAll, gm.truck.GetComponent<Rigidbody>().constraints);
		Assert.False(gm.RCC.enabled);
		Shown(false, gm.Final_destinations[0], truck.Arrow);
		Play("wait:1");
		Shown(true, truck.Cam);
		Shown(false, gm.TruckCam);
		Faces(truck.Cam, gm.truck.transform.position);
		Assert.Contains("sound: Successound", Out);
		// No ad is checked in the first second of the delivery; the check comes by 1.6 s.
		Assert.DoesNotContain("AppLovin.HasPreloadedInterstitial", Out);
		Play("wait:0.6");
		Assert.Contains("AppLovin.HasPreloadedInterstitial", Out);
		// 1.6 + 2.3 = 3.9 s with no success panel; it shows by 4.1 s.
		Play("wait:2.3");
		Shown(false, gm.success);
		Play("wait:0.2");
		Shown(true, gm.success);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("2000", gm.ScoreText.text);
		Assert.Equal(2000, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1_completed"));

		// Delivered with under 4 s left: the timer stops, so the level still completes.
		gm = Reach("L1", "wait:0.04");
		Play("wait:187", "truck:OnTriggerEnter:Destination", "wait:5");
		Shown(true, gm.success);
		Shown(false, gm.fail);
		// 2000 from the first delivery plus 500 for this one.
		Assert.Equal(2500, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void The_truck_in_water_freezes_and_fails_at_once()
	{
		var gm = Reach("L1", "wait:0.04");
		Play("truck:OnCollisionEnter:Water");
		Assert.Equal(RigidbodyConstraints.FreezeAll, gm.truck.GetComponent<Rigidbody>().constraints);
		Assert.Contains("sound: Failsouind", Out);
		Shown(true, gm.fail);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Pause_asks_heyzap_then_admob_and_resume_goes_on()
	{
		var gm = Reach("L1", "startok");
		// Cleared so that InOrder sees only what Pause prints.
		output.GetStringBuilder().Clear();
		Play("Pause");
		InOrder("HZInterstitialAd.IsAvailable", "Admob.isInterstitialReady", "sound: click");
		Shown(true, gm.pause);
		Assert.Equal(0, Time.timeScale);
		Play("Resume");
		Shown(false, gm.pause);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Restart_reloads_the_level_main_menu_loads_the_menu_next_and_exit_the_level_select()
	{
		Play("L1", "wait:0.02");
		var first = Scenes.GM;
		Play("Restart");
		Assert.NotSame(first, Scenes.GM);
		Assert.Equal(2, Application.loadedLevel);
		Play("MainMenu");
		Assert.NotNull(Scenes.Menu);
		Play("L1", "Next", "L1", "Exit");
		InOrder("Application.LoadLevel Level", "Application.LoadLevel MainMenu", "Application.LoadLevel Madlevel", "Application.LoadLevel Madlevel");
	}

	[Fact]
	public void Only_L3_prompts_for_a_rating_after_12_seconds_of_play()
	{
		// Reach loads each level afresh, so a paused L3 does not carry into L4.
		for (int n = 1; n <= 10; n++)
		{
			var gm = Reach("L" + n, "startok");
			Play("wait:3.4");
			Shown(false, gm.rate);
			Play("wait:0.2");
			Shown(n == 3, gm.rate);
			Assert.Equal(n == 3 ? 0 : 1, Time.timeScale);
			if (n != 3) continue;
			Play("Rateus");
			Assert.Contains("OpenURL market://details?id=" + Adpack.PACKAGE_NAME, Out);
			Assert.Equal(1, Time.timeScale);
			Shown(false, gm.rate);
		}
		var l3 = Reach("L3", "startok");
		// 3.6 s passes the prompt's appearance, and norate closes it and resumes play.
		Play("wait:3.6", "norate");
		Shown(false, l3.rate);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void The_arrows_face_the_enemy_then_the_target_once_the_fish_are_in()
	{
		Play("L2", "wait:0.04");
		var player = Scenes.GM.player_arrow.GetComponent<lookAt>();
		var boat = (lookAtBoat)UnityEngine.Object.FindObjectOfType(typeof(lookAtBoat));
		// L2 uses index 1 of each arrow's arrays.
		Faces(player.gameObject, player.enemy[1].position);
		Faces(boat.gameObject, boat.enemy[1].position);
		// After LoadOk the arrows switch from enemy to target, checked after one more frame.
		Reach("L2", "LoadOk");
		player = Scenes.GM.player_arrow.GetComponent<lookAt>();
		boat = (lookAtBoat)UnityEngine.Object.FindObjectOfType(typeof(lookAtBoat));
		Play("wait:0.02");
		Faces(player.gameObject, player.target[1].position);
		Faces(boat.gameObject, boat.target[1].position);
	}

	[Fact]
	public void The_fish_swims_along_its_forward_at_its_speed()
	{
		Play("L1");
		var fish = (Translateee)UnityEngine.Object.FindObjectOfType(typeof(Translateee));
		// A 90-degree turn about y points forward along +x, so 50 frames of 0.02 s at speed 2
		// should move the fish by (2, 0, 0).
		fish.transform.Rotate(0, 90, 0);
		var start = fish.transform.position;
		Play("wait:1");
		Assert.True((fish.transform.position - (start + Vector3.right * fish.speed)).magnitude < 0.01f);
	}

	[Fact]
	public void Each_level_argument_picks_its_count_cutscene_and_turns()
	{
		// Per level: player and boat dummy at hand-over, boat, truck dummy and player at the shore, truck.
		string[] turns = { "180 0 0 180 0 0", "0 0 0 0 0 0", "180 0 0 0 180 180", "180 0 0 180 0 0", "0 0 0 0 0 0",
			"180 0 0 0 180 0", "0 0 0 180 0 0", "180 0 0 180 0 0", "180 180 180 0 180 0", "50 0 0 0 50 0" };
		for (int n = 1; n <= 10; n++)
		{
			Play("L" + n, "wait:0.02");
			var gm = Scenes.GM;
			// L1 gives count 0 and L10 gives count 9.
			Assert.Equal(n - 1, gm.count);
			Near(gm.Cut_Cam, gm.Cut_Cam.GetComponent<CutsceneManager>().scene[n - 1].initialPoint, 0.5f);
			// Path[0] is wait:9, which runs past the cutscene so the player stands at the level
			// start.
			Play(Path[0]);
			Near(gm.player, gm.PlayerPositions[n - 1]);
			var seen = $"{Yaw(gm.player)} {Yaw(gm.boat_dummy)}";
			// Path[1..12] plays indices 1 to 11, startok through wait:0.04, which ends with the
			// truck on.
			Play(Path[1..12]);
			Near(gm.TruckDummy, gm.TruckPositions[n - 1]);
			Near(gm.truck, gm.TruckPositions[n - 1]);
			// Six headings from Yaw; for example, L10 expects "50 0 0 0 50 0".
			Assert.Equal(turns[n - 1], $"{seen} {Yaw(gm.boat)} {Yaw(gm.TruckDummy)} {Yaw(gm.player)} {Yaw(gm.truck)}");
		}
	}

	[Fact]
	public void Each_levels_ad_asks_its_two_networks_in_its_own_order_and_the_level_completes_without_an_ad()
	{
		// Five orders for ten levels: level n uses add[(n - 1) % 5], so L8 uses index 2, Heyzap
		// then AppLovin.
		string[] add = { "AppLovin.HasPreloadedInterstitial, HZInterstitialAd.IsAvailable", "Advertisement.IsReady, Admob.isInterstitialReady",
			"HZInterstitialAd.IsAvailable, AppLovin.HasPreloadedInterstitial", "Admob.isInterstitialReady, Advertisement.IsReady",
			"AppLovin.HasPreloadedInterstitial, Advertisement.IsReady" };
		for (int n = 1; n <= 10; n++)
		{
			var gm = Reach("L" + n, "wait:0.04");
			// Cleared so that AdsAsked sees only the delivery's checks; every ready check prints
			// false, so no ad is shown.
			output.GetStringBuilder().Clear();
			Play("truck:OnTriggerEnter:Destination", "wait:1");
			if (n == 3) Play("norate"); // L3's rating prompt comes at 12 s of play, during the delivery
			Play("wait:4");
			Assert.Equal(add[(n - 1) % 5], AdsAsked());
			Shown(true, gm.success);
		}
	}
}
