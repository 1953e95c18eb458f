using UnityEngine;
using System.Collections;

public class loading_scene : MonoBehaviour {
	
	/// <summary>
	/// Shows the loading screen for three seconds, then opens scene 2.
	/// </summary>
	public IEnumerator Start () {
		yield return new WaitForSeconds(3);
		Application.LoadLevel(2);
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

} 
