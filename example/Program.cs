// The start: does the engine's part and no more. It builds the game's scenes in code, loads the main menu and
// runs each step given on the command line (see README.md), printing one line of state after each.
using System.Globalization;
using System.Text.RegularExpressions;
using MadLevelManager;
using UnityEngine;

Scenes.Open();
foreach (var step in args)
{
	Scenes.Step(step);
	Console.WriteLine(step + " -> " + Scenes.State());
}

public static class Scenes
{
	static readonly string[] shown = { "start", "pause", "fail", "Load", "success", "rate", "boat_btn", "drive_btn", "player", "boat", "truck" };
	static int placed;

	/// <summary>Sets up the build's scenes ("Madlevel" is the level-select plug-in's own) and loads the main menu.</summary>
	public static void Open()
	{
		Engine.scenes = new[] { "MainMenu", "Madlevel", "Level" };
		Engine.build = scene =>
		{
			placed = 0;
			if (scene == "MainMenu") Fill(Add<mainmenu>("mainmenu")).gameObject.AddComponent<AudioSource>();
			if (scene == "Level") Level();
		};
		Application.LoadLevel("MainMenu");
	}

	public static GameManager GM => UnityEngine.Object.FindObjectOfType(typeof(GameManager)) as GameManager;
	public static mainmenu Menu => UnityEngine.Object.FindObjectOfType(typeof(mainmenu)) as mainmenu;

	/// <summary>The level's GameObject held in that GameManager field.</summary>
	static GameObject Field(string name) => (GameObject)typeof(GameManager).GetField(name).GetValue(GM);

	/// <summary>One step: a level picked, a scene loaded, seconds of frames, the back key, a physics message or a tap.</summary>
	public static void Step(string step)
	{
		var part = step.Split(':');
		if (Regex.IsMatch(step, @"^L\d+$"))
		{
			MadLevel.arguments = step;
			MadLevel.currentLevelName = "Level " + step[1..];
			Application.LoadLevel("Level");
		}
		else if (step == "menu") Application.LoadLevel("MainMenu");
		else if (part[0] == "wait") Engine.Run(float.Parse(part[1], CultureInfo.InvariantCulture));
		else if (step == "Escape")
		{
			Input.down.Add(KeyCode.Escape);
			Engine.Run(Engine.frame);
			Input.down.Clear();
		}
		else if (part.Length == 3)
		{
			var self = Field(part[0]);
			var other = GameObject.FindWithTag(part[2]) ?? new GameObject(part[2]) { tag = part[2] };
			self.SendMessage(part[1], part[1].StartsWith("OnCollision") ? new Collision { gameObject = other }
				: other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
		}
		else
		{
			object screen = (object)Menu ?? GM;
			screen.GetType().GetMethod(step).Invoke(screen, null);
		}
	}

	public static string State()
	{
		var s = $"{Engine.scenes[Application.loadedLevel]}: timeScale {Time.timeScale}";
		if (Menu is mainmenu menu)
			s += ", exit dialog " + (menu.exitscreen.enabled ? "shown" : "hidden");
		if (GM is GameManager gm)
		{
			s += $", time {gm.time_text.text}, score {gm.ScoreText.text}, shown:";
			foreach (var name in shown)
			{
				var o = Field(name);
				if (o.activeSelf) s += " " + name + (name is "player" or "boat" or "truck" ? o.transform.position.ToString() : "");
			}
		}
		return s;
	}

	static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	static GameObject Place(string name)
	{
		placed++;
		var o = new GameObject(name);
		o.transform.position = new Vector3(placed * 37 % 101, 0, placed * 59 % 103);
		return o;
	}

	static GameObject[] Ten(string name) => Enumerable.Range(0, 10).Select(i => Place(name + i)).ToArray();

	/// <summary>Gives each empty object field of the script an object of its own, as the scene's inspector does.</summary>
	static T Fill<T>(T script)
	{
		foreach (var f in typeof(T).GetFields())
		{
			var t = f.FieldType;
			if (f.GetValue(script) != null) continue;
			if (t == typeof(GameObject)) f.SetValue(script, Place(f.Name));
			if (t == typeof(GameObject[])) f.SetValue(script, Ten(f.Name));
			if (t == typeof(Transform[])) f.SetValue(script, Ten(f.Name).Select(o => o.transform).ToArray());
			if (t == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
			if (t.IsSubclassOf(typeof(Component)) && !t.IsSubclassOf(typeof(MonoBehaviour)))
				f.SetValue(script, new GameObject(f.Name).AddComponent(t));
		}
		return script;
	}

	/// <summary>The level scene: GameManager first, then the scripts beside it.</summary>
	static void Level()
	{
		var gm = Fill(Add<GameManager>("GameManager"));
		gm.gameObject.AddComponent<AudioSource>();
		gm.rate.SetActive(false);
		foreach (var o in gm.Fish_Catch_Positions) o.tag = "stop";
		foreach (var o in gm.EndPositions) o.tag = "End";
		foreach (var o in gm.Final_destinations) o.tag = "Destination";
		var cut = Fill(gm.Cut_Cam.AddComponent<CutsceneManager>());
		cut.speed = 1;
		cut.scene = Ten("actor").Select(actor => new CutsceneManager.Scenes { actor = actor, initialPoint = Place("initialPoint") }).ToArray();
		foreach (var s in cut.scene) s.initialPoint.transform.position = s.actor.transform.position + new Vector3(0, 10, -40);
		gm.player.AddComponent<PlayerControler>();
		gm.player.AddComponent<AudioSource>();
		gm.boat.AddComponent<Boat>();
		Fill(gm.truck.AddComponent<TruckController>());
		gm.truck.AddComponent<Rigidbody>();
		gm.truck.AddComponent<AudioSource>();
		Fill(gm.player_arrow.AddComponent<lookAt>());
		Fill(Add<lookAtBoat>("boat_arrow"));
		Add<Translateee>("fish").speed = 2;
	}
}
