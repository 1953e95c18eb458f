/*
 * Shows its own food count each frame. Mancare, run as a coroutine, spends one food for 0.5
 * hunger, or shows the no-food message for one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class food : MonoBehaviour {
	
	public Health_bar _Health_bar;
	public float foods_value = 1;
	public Text foods_text;
	public Text attention_foods;
	
	public void Start () {
		

	}
	
	public void Update () {
	
	foods_text.text = foods_value.ToString();
	
	}
	
	public IEnumerator Mancare(){
		if(foods_value >= 1)
		{
			Health_bar.hungry_value += 0.5f;
			foods_value -= 1;
		}
		else
		{
			attention_foods.text = "No enough foods!";
			yield return new WaitForSeconds(1);
			attention_foods.text = System.String.Empty;
		}
	}

} 
