using UnityEngine;
using CnControls;

public class mouse_look : MonoBehaviour {
		
	
	public Camera privire;
	
	
	// Use this for initialization
	public void Start () {
		
		
	}
	
	// Update is called once per frame
	public void Update () {
		// Keeps the camera pointed at this object every frame before the rotation below.
		privire.transform.LookAt(transform);
		
		//looking around
		float rotationSpeed = 4.0f;
		// Raw axis values times 4 give degrees per frame, so turn speed depends on frame rate.
		transform.Rotate(Vector3.up, CnInputManager.GetAxisRaw("left_right") * rotationSpeed);
		transform.Rotate(Vector3.left, CnInputManager.GetAxisRaw("up_down") * rotationSpeed);
	}
	
	



} 
