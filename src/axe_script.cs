/*
 * Plays the axe's swing animation at triple speed while CnControls' Fire1 is held, and stops it
 * and plays the idle animation otherwise.
 */
using UnityEngine;
using CnControls;

public class axe_script : MonoBehaviour {
	private Animation anim;

	public void Awake () {
		anim = GetComponent<Animation>();
		anim["axe_anim"].speed = 3.0f;
	}
	
	public void Start () {
		GetComponent<Animation>().Play("axe_idle");
	}
	
	public void Update () {
		 	
			if (CnInputManager.GetButton("Fire1"))  
				{
					GetComponent<Animation>().Play("axe_anim");
				}
				else
				{
					GetComponent<Animation>().Stop("axe_anim");
					GetComponent<Animation>().Play("axe_idle");
				}
}
	
} 
