/*
 * Holds the player's survival stats in static fields that the goblin, coin and food scripts also
 * change, and shows them on UI images and texts. Start loads the saved experience, food, level,
 * hunger and coins from PlayerPrefs and sets health to full. Each frame hunger drains and is
 * saved. Health drains while the hunger bar is empty and slowly regenerates otherwise. Experience
 * reaching 1 calls LevelUp. Health at or below zero starts the death coroutine once, which reloads
 * scene 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Health_bar : MonoBehaviour {
	
	public Image imagine_hungry_bar;
	public Image imagine_health_bar;
	public Image imagine_experience_bar;
	public Text level_text;
	public Text foods_text;
	public Text coins;
	public Text attention_foods;
	[System.NonSerialized]
	public static float hungry_value;
	[System.NonSerialized]
	public static float health_value;
	[System.NonSerialized]
	public static float experience_value;
	[System.NonSerialized]
	public static int level_value;
	[System.NonSerialized]
	public static float foods_value = 1;
	[System.NonSerialized]
	public static float coins_value;
	public float hungry_decrease = 0.05f;
	public Transform secure;
	private bool dying;
	
	// Use this for initialization
	public void Start () {
		experience_value = PlayerPrefs.GetFloat("_healthScript.experience_value");
		foods_value = PlayerPrefs.GetFloat("foods");
		level_value = PlayerPrefs.GetInt("level");
		hungry_value = 1;
		// The default of 1 is used only when no hunger has been saved, so a first run starts with
		// a full stomach.
		hungry_value = PlayerPrefs.GetFloat("hungry_value", hungry_value);
		coins_value = PlayerPrefs.GetFloat("coins");
		health_value = 1;
		
		
		if(level_value == 0)
		{
			level_text.text = "0";
		}
		else
		{
		level_text.text = level_value.ToString();
		}
		
	}
	
	// Update is called once per frame
	public void Update () {
		
		
		coins.text = (coins_value).ToString();
		foods_text.text = foods_value.ToString();
		
		//hungry bar
		
		hungry_value -= hungry_decrease * Time.deltaTime / 10;
		// Hunger drops by hungry_decrease/10 per second. With the default 0.05 that is 0.005 per
		// second, so a full bar empties in about 200 seconds.
		imagine_hungry_bar.fillAmount = hungry_value;
		PlayerPrefs.SetFloat("hungry_value", hungry_value);

		// This tests the image's fillAmount, which Unity clamps to 0..1, so it reads exactly zero
		// once hunger goes negative. Health then falls 0.05 per second and empties from full in 20
		// seconds.
		if(imagine_hungry_bar.fillAmount == 0)
			health_value -= 0.05f * Time.deltaTime;
		else
			health_value += 0.001f * Time.deltaTime;

		
		
		
	imagine_health_bar.fillAmount = health_value;
	imagine_experience_bar.fillAmount = experience_value;

		// LevelUp resets experience, so this fires once per level reached.
		if(experience_value >= 1)
			LevelUp();
		

		
	

		// Starts the death once, the first frame health is at or below zero.
		if(health_value <= 0 && !dying)
			{
				dying = true;
				StartCoroutine(hungry_death());
			}
			
			
			
			// The warning set by Mancare is cleared here once hunger rises back above 0.9.
			if(hungry_value > 0.9f)
			{
			attention_foods.text = " ";
			}

		
		

		
	}
	 /// <summary>
	 /// Eating is refused at 0.9 or more. Otherwise each meal costs one food and adds 0.2. Example:
	 /// hunger 0.85 with 3 foods becomes 1.05 with 2 foods.
	 /// </summary>
	 public void Mancare()
		{
		if(hungry_value >= 0.9f)
		{
		attention_foods.text = "You are full!";
		}else{
		if(foods_value > 0)
		{
		foods_value -= 1;
		hungry_value += 0.2f;
		attention_foods.text = " ";


		}
		else
		{
		attention_foods.text = "No enough foods!";
		}
		}
		}

	

	
	public IEnumerator hungry_death()
				{
		// Removing mouse_look stops camera control, and turning off kinematic lets physics topple
		// the body during the three-second pause.
		Destroy(GetComponent(typeof(mouse_look)));
		GetComponent<Rigidbody>().isKinematic = false;
		
		yield return new WaitForSeconds(3);
					
		Application.LoadLevel(0);
		// Hunger is reset to full and saved so the reloaded run does not start already starving.
		hungry_value = 1;
		PlayerPrefs.SetFloat("hungry_value", hungry_value);
				}

	public void LevelUp()
	{
		level_value ++;
		// Both experience and level are written to PlayerPrefs so the next Start and the main menu
		// read the new values.
		experience_value = 0.0001f;
		PlayerPrefs.SetFloat("_healthScript.experience_value", experience_value);
		
		level_text.text = level_value.ToString();
		PlayerPrefs.SetInt("level", level_value);
	}




} 
