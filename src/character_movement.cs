/*
 * Moves a CharacterController from CnControls axes. Input is turned into a world-space velocity
 * scaled by speed only while grounded, so direction can't change in the air, and gravity lowers
 * the vertical speed every frame.
 */
using UnityEngine;
using CnControls;

public class character_movement : MonoBehaviour {
	public float speed;
	public float jumpSpeed;
	public float gravity;
	private Vector3 moveDirection;
	
	public character_movement() {
		speed = 4;
		jumpSpeed = 8.0f;
		gravity = 20.0f;
		moveDirection = Vector3.zero;
	}
	
	public void Start () {
		
	}
	
	public void Update () {
		
		CharacterController controller = GetComponent<CharacterController>();
		if (controller.isGrounded)
		{
                        moveDirection = new Vector3(CnInputManager.GetAxis("Horizontal"), 0, CnInputManager.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;


			if(CnInputManager.GetButton("Jump"))
			moveDirection.y = jumpSpeed;
		}
		// With jumpSpeed 8 and gravity 20, a jump rises for 0.4 seconds before falling.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
	}
} 
