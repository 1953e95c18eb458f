/*
 * Shows the saved level, food and coin totals on the menu. Play loads scene 1 and destroys
 * AdPlugin's object when one is assigned, and Exit quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class main_menu : MonoBehaviour {
	
	public Text level_value;
	public Text foods_value;
	public Text coins_value;
	public Health_bar _Health_bar;
	public Transform AdPlugin;
	
	public void Start () {
		level_value.text = "Level: " + PlayerPrefs.GetInt("level");
		foods_value.text = ":" + PlayerPrefs.GetFloat("foods").ToString();
		coins_value.text = ":" + PlayerPrefs.GetFloat("coins").ToString();
	}
	public void Update () {
	
	}
	public void Play () {
		Application.LoadLevel(1);
		if (AdPlugin != null) Destroy(AdPlugin.gameObject);
	}
	public void Exit () {
		Application.Quit();
	}
	
} 
