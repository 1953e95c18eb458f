/*
 * A coin pickup: when an object named "player" enters its trigger, it spawns a particle, adds 10
 * to 499 coins to the shared total, saves it and destroys itself.
 */
using UnityEngine;

public class coins : MonoBehaviour {
	
	public Health_bar _healthScript;
	public Transform coins_particle;
	
	public void Start () {
		
	}
	
	public void Update () {
	
	}
	
	public void OnTriggerEnter(Collider Other) {
		if(Other.gameObject.name == "player"){
		Instantiate(coins_particle, transform.position, transform.rotation);
		Health_bar.coins_value += Random.Range(10, 500);
		PlayerPrefs.SetFloat("coins", Health_bar.coins_value);
		Destroy(this.gameObject);
		
		}
	}
	 
} 
