// The start: lays out the game's three scenes as the editor would, and plays frames from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CnControls;

// Opens the menu scene and prints it, then runs each typed line as one command. Do returns null
// when the command applied, so the fresh screen is printed; otherwise its own message is printed.
Game.Open(0);
Console.WriteLine(Game.Screen());
string line;
// Engine.quit is tested before ReadLine, so once a command quits the loop ends without reading
// again. A null from ReadLine, at end of input, also ends it.
while (!Engine.quit && (line = Console.ReadLine()) != null)
	Console.WriteLine(Game.Do(line) ?? Game.Screen());

public static class Game {
	/// <summary>
	/// One frame is 1/60 s. "wait" turns seconds into a frame count with this.
	/// </summary>
	const float step = 1 / 60f;

	public static void Open(int scene) {
		// The array index is the scene number that Engine.Open and Application.LoadLevel take: 0
		// menu, 1 loading, 2 level. It is set before opening because Engine.Open calls
		// scenes[index] to build the scene.
		Engine.scenes = new Action[] { Menu, Loading, Level };
		Engine.Open(scene);
		// One frame right away makes Engine.Frame run Awake, Start and one Update on every new
		// behaviour, so the first Screen shows state the scripts have set up.
		Engine.Frame(step);
	}

	// Runs one command, then the frame it happens in; says so when it does not apply.
	public static string Do(string line) {
		// Empty entries are dropped, so extra spaces are harmless. A blank line gives no words,
		// and the empty switch value falls to default.
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Each lookup is null when the current scene lacks that component, and the when guards
		// then send the command to default.
		var menu = Find<main_menu>();
		var hud = Find<Health_bar>();
		var item = Find<food>();
		// Shared by the axis and wait parses. A number that fails to parse (current culture) makes
		// the guard false, which also gives the default message.
		float value = 0;
		switch (word.Length > 0 ? word[0] : "") {
			case "play" when menu != null: menu.Play(); break;
			case "exit" when menu != null: menu.Exit(); break;
			case "eat" when hud != null: hud.Mancare(); break;
			// Mancare is started as a coroutine. Engine.Run steps it to its first yield at once,
			// and later steps wait in Engine's routine list.
			case "food" when item != null: item.StartCoroutine(item.Mancare()); break;
			// The axis keeps this value on every later frame until another axis command changes
			// it. CnInputManager.GetAxis gives 0 for axes never set.
			case "axis" when word.Length == 3 && float.TryParse(word[2], out value): CnInputManager.axes[word[1]] = value; break;
			// Buttons are a set: holding twice is the same as once, and releasing one not held
			// does nothing.
			case "hold" when word.Length == 2: CnInputManager.buttons.Add(word[1]); break;
			case "release" when word.Length == 2: CnInputManager.buttons.Remove(word[1]); break;
			case "wait" when word.Length == 2 && float.TryParse(word[1], out value):
				// Frames = round(seconds * 60): "wait 0.25" gives 15 frames, "wait 0.01" gives
				// 0.6, rounded to 1, and 0 or less gives none. It stops early if a script quits,
				// and returns without the extra frame the other commands get.
				for (int i = 0; i < Math.Round(value / step) && !Engine.quit; i++) Engine.Frame(step);
				return null;
			default: return "\"" + line + "\" does not apply in scene " + Engine.scene;
		}
		// Every other command that applies is followed by exactly one frame, so its effect passes
		// through one round of Update, coroutines and trigger checks.
		Engine.Frame(step);
		return null;
	}

	/// <summary>
	/// Adds a section only for the components the current scene has, so each scene prints just its
	/// own parts.
	/// </summary>
	public static string Screen() {
		var s = "scene " + Engine.scene;
		var menu = Find<main_menu>();
		if (menu != null) s += $"\nmenu: {menu.level_value.text}, foods {menu.foods_value.text}, coins {menu.coins_value.text}";
		var hud = Find<Health_bar>();
		if (hud != null) {
			s += $"\nHUD: level {hud.level_text.text}, foods {hud.foods_text.text}, coins {hud.coins.text}, \"{hud.attention_foods.text}\"";
			s += $"; hunger {hud.imagine_hungry_bar.fillAmount:F3}, health {hud.imagine_health_bar.fillAmount:F3}, experience {hud.imagine_experience_bar.fillAmount:F3}";
			s += $"\nplayer at {hud.transform.position} facing {hud.transform.rotation * Vector3.forward}, axe {Find<axe_script>().GetComponent<Animation>().playing}";
		}
		// Destroyed goblins and prefabs are outside Engine.objects, so only live goblins are
		// listed. The same holds for chests and for coins, where only instantiated copies appear.
		foreach (var g in All<goblin_script>()) s += $"\ngoblin {g.goblin_health} at {g.transform.position}, {g.GetComponent<Animation>().playing}";
		foreach (var c in All<cufar>()) s += $"\nchest at {c.transform.position}";
		foreach (var c in All<coins>()) s += $"\ncoin at {c.transform.position}";
		var item = Find<food>();
		if (item != null) s += $"\nfood item: {item.foods_text.text}, \"{item.attention_foods.text}\"";
		return s;
	}

	/// <summary>
	/// Returns the first match in object creation order and then component order, or default (null
	/// for classes) when there is none.
	/// </summary>
	public static T Find<T>() {
		return All<T>().FirstOrDefault();
	}

	static IEnumerable<T> All<T>() {
		// Searches only objects in Engine.objects, so prefabs held outside it are never found.
		return Engine.objects.SelectMany(o => o.components).OfType<T>();
	}

	/// <summary>
	/// Each text sits on its own object. AdPlugin is a bare object whose transform the menu
	/// receives.
	/// </summary>
	static void Menu() {
		var menu = Add<main_menu>("menu");
		menu.level_value = Add<Text>("level");
		menu.foods_value = Add<Text>("foods");
		menu.coins_value = Add<Text>("coins");
		menu.AdPlugin = new GameObject("AdPlugin").transform;
	}

	static void Loading() {
		Add<loading_scene>("loading");
	}

	/// <summary>
	/// The player object carries the controller, a kinematic Rigidbody, movement, look and the HUD.
	/// Its camera child sits 2 up and 4 behind, since forward is +z.
	/// </summary>
	static void Level() {
		var player = new GameObject("player");
		player.AddComponent<CharacterController>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<character_movement>();
		player.AddComponent<mouse_look>().privire = Child(player, "camera", new Vector3(0, 2, -4)).AddComponent<Camera>();
		var hud = player.AddComponent<Health_bar>();
		hud.imagine_hungry_bar = Add<Image>("hungry_bar");
		hud.imagine_health_bar = Add<Image>("health_bar");
		hud.imagine_experience_bar = Add<Image>("experience_bar");
		hud.level_text = Add<Text>("level");
		hud.foods_text = Add<Text>("foods");
		hud.coins = Add<Text>("coins");
		hud.attention_foods = Add<Text>("attention_foods");
		// The axe is one unit ahead of the player and has a Collider. Engine.Frame therefore
		// checks it against the other colliders for trigger contacts.
		var axe = Child(player, "axe", Vector3.forward);
		axe.AddComponent<Collider>();
		axe.AddComponent<Animation>();
		axe.AddComponent<axe_script>();
		// One particles prefab is shared by both goblins, the chest and the coin. Each of them
		// receives its transform.
		var particles = Prefab("particles");
		// The first goblin starts 5 ahead of the player; the second starts far off at (40, 0, 40).
		Goblin(player, new Vector3(0, 0, 5), particles);
		Goblin(player, new Vector3(40, 0, 40), particles);
		var chest = new GameObject("chest");
		chest.transform.position = new Vector3(0, 1, 8);
		chest.AddComponent<CharacterController>();
		var box = chest.AddComponent<cufar>();
		box.cufar_particle = particles.transform;
		box.pivot = Child(chest, "pivot", new Vector3(0, 0.5f, 0)).transform;
		// The coin prefab is outside Engine.objects, so its Collider is never checked and its
		// behaviour gets no frames until a copy is instantiated.
		var coin = Prefab("coin");
		coin.AddComponent<Collider>();
		coin.AddComponent<coins>().coins_particle = particles.transform;
		box.coins = coin.transform;
		var item = Add<food>("food");
		item.foods_text = Add<Text>("food_count");
		item.attention_foods = Add<Text>("food_attention");
	}

	static void Goblin(GameObject player, Vector3 at, GameObject particles) {
		var goblin = new GameObject("goblin");
		goblin.transform.position = at;
		// Starts the goblin facing the player's position from its spawn point.
		goblin.transform.rotation = Quaternion.LookRotation(player.transform.position - at);
		goblin.AddComponent<CharacterController>();
		goblin.AddComponent<AudioSource>();
		goblin.AddComponent<Animation>();
		var script = goblin.AddComponent<goblin_script>();
		script.Target = script.player = player.transform;
		script.mesh_mat = Child(goblin, "mesh", Vector3.zero).AddComponent<Renderer>().transform;
		// colors[0] is opaque red and colors[1] opaque white.
		script.colors = new[] { new Color { r = 1, a = 1 }, new Color { r = 1, g = 1, b = 1, a = 1 } };
		script.particle_hit = particles.transform;
		script.axe_hit = new AudioClip { name = "axe_hit" };
		script.goblin_death = new AudioClip { name = "goblin_death" };
	}

	/// <summary>
	/// A new object named name, holding a Transform and one T.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Child(GameObject parent, string name, Vector3 at) {
		var child = new GameObject(name);
		// The parent is set before localPosition, so at is taken relative to the parent's position
		// and rotation.
		child.transform.parent = parent.transform;
		child.transform.localPosition = at;
		return child;
	}

	// Art and the coin are prefabs: objects kept out of the scene until Instantiate copies them in.
	static GameObject Prefab(string name) {
		var prefab = new GameObject(name);
		// The GameObject constructor adds every object to Engine.objects, so the prefab is removed
		// right after being made.
		Engine.objects.Remove(prefab);
		return prefab;
	}
}
