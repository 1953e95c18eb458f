/*
 * A breakable object that falls under gravity through its CharacterController. When an object
 * named "axe" enters its trigger, it spawns a break particle and a coin pickup at pivot, then
 * destroys itself.
 */
using UnityEngine;

public class cufar : MonoBehaviour {
	
	public float gravity;
	private Vector3 moveDirection;
	
	public Transform cufar_particle;
		
	public Transform coins;
	public Transform pivot;

	public cufar() {
		gravity = 20.0f;
		moveDirection = Vector3.zero;
	}
	
	public void Start () {
		
	}
	
	public void Update () {
		CharacterController controller = GetComponent<CharacterController>();

		// Only the vertical component ever changes, so the fall speeds up every frame.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
	
	public void OnTriggerEnter(Collider Other) {
		if(Other.gameObject.name == "axe"){
		Instantiate(cufar_particle, transform.position, transform.rotation);
		
		Instantiate(coins, pivot.transform.position, pivot.transform.rotation);
		Destroy(this.gameObject);

		}
	}
	 
} 
