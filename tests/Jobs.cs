/*
 * Drives the game through Game.Open and Game.Do as the host's typed commands do, then checks scene
 * numbers, PlayerPrefs and component state. Fresh resets the static prefs, input and quit flag
 * before each test, and Game.Open clears the objects and coroutines. Jobs covers the game's main
 * actions and Rules covers refusals and warnings. Every "wait x" is round(60x) frames, and every
 * other command adds one frame.
 */
using System.Linq;
using UnityEngine;
using CnControls;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new test class instance for each test, so this constructor runs before every one.
/// </summary>
public abstract class Fresh {
	protected Fresh() {
		PlayerPrefs.DeleteAll();
		CnInputManager.axes.Clear();
		CnInputManager.buttons.Clear();
		Engine.quit = false;
	}

	/// <summary>
	/// Game.Do returns null only when a command applied, so a misspelled command or one for the
	/// wrong scene fails the test here.
	/// </summary>
	protected static void Do(params string[] commands) {
		foreach (var command in commands) Assert.Null(Game.Do(command));
	}
}

public class Jobs : Fresh {
	[Fact]
	public void MenuShowsSavedProgress() {
		PlayerPrefs.SetInt("level", 3);
		PlayerPrefs.SetFloat("foods", 2);
		PlayerPrefs.SetFloat("coins", 50);
		Game.Open(0);
		var menu = Game.Find<main_menu>();
		Assert.Equal(("Level: 3", ":2", ":50"), (menu.level_value.text, menu.foods_value.text, menu.coins_value.text));
	}

	[Fact]
	public void PlayRemovesTheAdAndOpensTheLoadingScreen() {
		Game.Open(0);
		var menu = Game.Find<main_menu>();
		var ad = menu.AdPlugin.gameObject;
		menu.Play();
		// Play is called directly, with no frame, so the ad's removal happens inside Play itself.
		Assert.DoesNotContain(ad, Engine.objects);
		// 0.01 s rounds to one frame. LoadLevel only sets Engine.loading, and Frame opens that
		// scene at the end of the frame.
		Do("wait 0.01");
		Assert.Equal(1, Engine.scene);
	}

	[Fact]
	public void ExitQuits() {
		Game.Open(0);
		Do("exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LoadingScreenOpensTheGameAfterThreeSeconds() {
		Game.Open(1);
		// 2.9 s is 174 frames and 0.2 s is 12 more, so 186 frames in all, around the 180 frames
		// that make three seconds.
		Do("wait 2.9");
		Assert.Equal(1, Engine.scene);
		Do("wait 0.2");
		Assert.Equal(2, Engine.scene);
	}

	[Fact]
	public void StickWalksAlongTheFacingAndJumpsFallBack() {
		Game.Open(2);
		var player = Game.Find<character_movement>().transform;
		// Turns for 15 frames, then walks for 60. Each axis command adds one frame of its own.
		Do("axis left_right 1", "wait 0.25", "axis left_right 0", "axis Vertical 1", "wait 1");
		Assert.InRange(player.position.x, 3.5f, 3.8f);
		Assert.InRange(player.position.z, 1.6f, 1.9f);
		Do("axis Vertical 0", "hold Jump", "wait 0.2");
		Assert.True(player.position.y > 1);
		Do("release Jump", "wait 1");
		Assert.Equal(0, player.position.y);
	}

	[Fact]
	public void LookingTurnsThePlayerAndTheCameraFollows() {
		Game.Open(2);
		var player = Game.Find<mouse_look>();
		Do("axis left_right 1", "wait 0.25");
		// A forward x of 0.88 to 0.91 is a turn of about 62 to 65.5 degrees.
		Assert.InRange((player.transform.rotation * Vector3.forward).x, 0.88f, 0.91f);
		var camera = player.privire.transform;
		var distance = Vector3.Distance(camera.position, player.transform.position);
		// A point `distance` along the camera's forward lands on the player, so the camera looks
		// at the player.
		Assert.True(Vector3.Distance(camera.position + camera.rotation * Vector3.forward * distance, player.transform.position) < 0.01f);
	}

	[Fact]
	public void AxeSwingsWhileFireIsHeld() {
		Game.Open(2);
		var axe = Game.Find<axe_script>().GetComponent<Animation>();
		// The indexer makes states with speed 1 on demand, so 3 must have been set by the scene's
		// scripts.
		Assert.Equal(3, axe["axe_anim"].speed);
		Do("hold Fire1");
		Assert.Equal("axe_anim", axe.playing);
		Do("release Fire1");
		Assert.Equal("axe_idle", axe.playing);
	}

	[Fact]
	public void HudLoadsSavedValuesAndHealthFollowsHunger() {
		PlayerPrefs.SetInt("level", 2);
		PlayerPrefs.SetFloat("coins", 70);
		PlayerPrefs.SetFloat("foods", 1);
		PlayerPrefs.SetFloat("hungry_value", 0.001f);
		Game.Open(2);
		var hud = Game.Find<Health_bar>();
		Assert.Equal(("2", "70", "1"), (hud.level_text.text, hud.coins.text, hud.foods_text.text));
		Do("axis Vertical -1", "wait 2");
		Assert.Equal(0, hud.imagine_hungry_bar.fillAmount);
		var starving = hud.imagine_health_bar.fillAmount;
		Assert.InRange(starving, 0.9f, 0.95f);
		Do("eat", "wait 1");
		Assert.True(hud.imagine_health_bar.fillAmount > starving);
	}

	[Fact]
	public void EatingTakesAFoodForHunger() {
		PlayerPrefs.SetFloat("foods", 2);
		PlayerPrefs.SetFloat("hungry_value", 0.5f);
		Game.Open(2);
		Do("eat");
		Assert.Equal(1, Health_bar.foods_value);
		Assert.InRange(Health_bar.hungry_value, 0.69f, 0.7f);
	}

	[Fact]
	public void StarvingKillsAndReturnsToTheMenuWithHungerReset() {
		PlayerPrefs.SetFloat("hungry_value", 0);
		Game.Open(2);
		var player = Game.Find<Health_bar>().gameObject;
		// 20.5 s is 1230 frames of walking backward with hunger starting at 0.
		Do("axis Vertical -1", "wait 20.5");
		Assert.Null(player.GetComponent<mouse_look>());
		Assert.False(player.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(2, Engine.scene);
		Do("wait 3");
		Assert.Equal(0, Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetFloat("hungry_value"));
	}

	[Fact]
	public void LevelRisesWhenExperienceReachesOrPassesOne() {
		PlayerPrefs.SetInt("level", 1);
		// The key is used exactly as the game stores it.
		PlayerPrefs.SetFloat("_healthScript.experience_value", 1.0001f);
		Game.Open(2);
		Assert.Equal("2", Game.Find<Health_bar>().level_text.text);
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Game.Open(2);
		Assert.Equal("2", Game.Find<Health_bar>().level_text.text);
	}

	[Fact]
	public void GoblinChasesAttacksAndDiesUnderTheAxeForRewards() {
		Game.Open(2);
		var goblin = Game.Find<goblin_script>();
		Do("wait 1.5");
		Assert.Equal("attack", goblin.GetComponent<Animation>().playing);
		Assert.True(Health_bar.health_value < 1);
		Assert.Equal(90, goblin.goblin_health);
		Assert.Equal("goblin_death", goblin.GetComponent<AudioSource>().played.name);
		Assert.Equal(goblin.colors[1], goblin.mesh_mat.GetComponent<Renderer>().material.color);
		Assert.Contains(Engine.objects, o => o.name == "particles");
		// Each pass is 3 axis frames plus 15 + 15 + 6 waiting frames, 39 frames in all, swinging
		// the view right and back nine times.
		for (int hit = 0; hit < 9; hit++)
			Do("axis left_right 1", "wait 0.25", "axis left_right -1", "wait 0.25", "axis left_right 0", "wait 0.1");
		Do("wait 0.5");
		Assert.DoesNotContain(goblin.gameObject, Engine.objects);
		// Compared to 4 decimal places.
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("_healthScript.experience_value"), 4);
		Assert.Equal(1, PlayerPrefs.GetFloat("foods"));
		Assert.InRange(PlayerPrefs.GetFloat("coins"), 10, 49);
	}

	[Fact]
	public void ChestFallsAndBreaksAtTheAxeIntoParticlesAndACoin() {
		Game.Open(2);
		var chest = Game.Find<cufar>().transform;
		Do("wait 0.5");
		Assert.Equal(0, chest.position.y);
		Do("axis Vertical 1", "wait 1.6");
		Assert.DoesNotContain(chest.gameObject, Engine.objects);
		// chest.position is still readable after Destroy, which only takes the object out of
		// Engine.objects.
		Assert.Contains(Engine.objects, o => o.name == "particles" && Vector3.Distance(o.transform.position, chest.position) < 0.01f);
		Assert.NotNull(Game.Find<coins>());
	}

	[Fact]
	public void PlayerPicksUpTheCoin() {
		Game.Open(2);
		Do("axis Vertical 1", "wait 2.5");
		Assert.Null(Game.Find<coins>());
		Assert.InRange(Health_bar.coins_value, 10, 499);
		Assert.Equal(Health_bar.coins_value, PlayerPrefs.GetFloat("coins"));
	}

	[Fact]
	public void FoodItemEatsFromItsOwnStock() {
		PlayerPrefs.SetFloat("hungry_value", 0.3f);
		Game.Open(2);
		Do("food");
		Assert.InRange(Health_bar.hungry_value, 0.79f, 0.8f);
		Assert.Equal("0", Game.Find<food>().foods_text.text);
	}
}

public class Rules : Fresh {
	[Fact]
	public void EatingIsRefusedWhenFullAndWarnsWithoutFood() {
		PlayerPrefs.SetFloat("foods", 1);
		Game.Open(2);
		// No hungry_value is saved here; the test takes that as full, and the food count must stay
		// 1.
		Do("eat");
		Assert.Equal(1, Health_bar.foods_value);
		PlayerPrefs.SetFloat("foods", 0);
		PlayerPrefs.SetFloat("hungry_value", 0.5f);
		// Reopening builds a fresh level that reads the prefs just saved.
		Game.Open(2);
		Do("eat", "wait 1");
		Assert.Equal("No enough foods!", Game.Find<Health_bar>().attention_foods.text);
	}

	[Fact]
	public void FoodItemWarnsForOneSecondWhenEmpty() {
		Game.Open(2);
		var item = Game.Find<food>();
		Do("food", "food");
		Assert.Equal("No enough foods!", item.attention_foods.text);
		// 1.1 s is 66 frames, past the one-second warning.
		Do("wait 1.1");
		Assert.Equal("", item.attention_foods.text);
	}
}
