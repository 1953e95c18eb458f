/*
 * Goblin enemy: it always falls under gravity. While alive, it turns toward Target inside
 * lookAtDistance and attacks inside attackRange, running until it is within 1.4 units and then
 * draining the player's shared health. Axe hits through its trigger cost 10 health each and flash
 * two colors. At zero health it plays death, waits ten frames, then destroys itself and grants
 * experience, coins and food, saving them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class goblin_script : MonoBehaviour {
	
	public float Distance;
	public Transform Target;
	public float lookAtDistance = 15f;
	public float attackRange=6.0f;
	public float moveSpeed=3f;
	public float Damping = 1f;
	public bool plushealth;
	/// <summary>
	/// Counts frames after death, not seconds.
	/// </summary>
	public int time;
	public Transform mesh_mat;
	public Health_bar _healthScript;
	public Transform player;
	public Transform secure;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	private bool killing;
	public float goblin_health = 100;
	public AudioSource goblinAudio;
	public Color[] colors = new Color[2];
	public Transform particle_hit;
	public AudioClip axe_hit;
	public AudioClip goblin_death;

	// Use this for initialization
	public void Start () {
		goblinAudio = GetComponent<AudioSource>();
	
	}
	
	// Update is called once per frame
	public void Update () {
		CharacterController controller = GetComponent<CharacterController>();
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
		
	
	if(goblin_health > 0)
	{
	
		Distance = Vector3.Distance(Target.position, transform.position);
		
if (Distance < lookAtDistance)
		lookAt();
	
// A new attack coroutine starts every frame in range. Only the killing branch yields; the others
// finish within the call.
if (Distance < attackRange)
			StartCoroutine(attack());
		else{
			GetComponent<Animation>().Stop("run");
			GetComponent<Animation>().Play("idle");
		}
}else
	GetComponent<Animation>().Play("death");
	

	if(goblin_health <= 0)
	{
		time = time+1;
		if(time >= 10)
		{
		// Destroy takes effect at the end of the frame, so the rewards below are still applied.
		Destroy(this.gameObject);
		
		// At 0.2 per kill, five kills reach 1 and make Health_bar call LevelUp.
		Health_bar.experience_value += 0.2f;
		
		Health_bar.coins_value += Random.Range(10, 50);
		Health_bar.foods_value += 1;
		PlayerPrefs.SetFloat("foods", Health_bar.foods_value);
		PlayerPrefs.SetFloat("coins", Health_bar.coins_value);
		PlayerPrefs.SetFloat("_healthScript.experience_value", Health_bar.experience_value);
		}
		

	}

}
	
	 public void lookAt() {
 
	
		Quaternion rotation = Quaternion.LookRotation(Target.position - transform.position);
		// Each frame this closes a Time.deltaTime × Damping share of the remaining angle, so the
		// turn eases in rather than snapping.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * Damping);
	
	}
	
	public IEnumerator attack() {
		
	
		if (Distance > 1.4f) {
			transform.Translate(Vector3.forward* moveSpeed * Time.deltaTime);
			GetComponent<Animation>().Play("run");
		}
		
		else {
			GetComponent<Animation>().Stop("run");
			GetComponent<Animation>().Play("attack");
			// The drain is per frame. From full health it takes 500 frames, about 8 seconds at 60
			// frames per second.
			Health_bar.health_value -= 0.002f;
			
			if(Health_bar.health_value <= 0 && !killing)
			{
				// The flag keeps a later frame's coroutine from starting a second reload.
				killing = true;
				Destroy(player.GetComponent(typeof(mouse_look)));
				player.GetComponent<Rigidbody>().isKinematic = false;
				
				yield return new WaitForSeconds(3);
				

			
				Application.LoadLevel(0);
				

			}
			
		}
			 

		 
	
	}

	public IEnumerator OnTriggerEnter(Collider Other) {
		if(Other.gameObject.name == "axe"){
		
		
		// From the default 100, ten hits bring the goblin to zero.
		goblin_health = goblin_health-10.0f;

		GetComponent<AudioSource>().PlayOneShot(axe_hit);
		yield return new WaitForSeconds(0.1f);
		GetComponent<AudioSource>().PlayOneShot(goblin_death);
		Instantiate(particle_hit, transform.position, transform.rotation);
		// colors needs at least two entries. The first is shown for 0.1 seconds, then the second.
		mesh_mat.GetComponent<Renderer>().material.color = colors[0];
		
		yield return new WaitForSeconds(0.1f);
		mesh_mat.GetComponent<Renderer>().material.color = colors[1];
 
		GetComponent<Animation>().Play("get_hit");
		
		Debug.Log("health : " + goblin_health);
		
		}
	}
	


	 
} 
