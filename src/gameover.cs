using UnityEngine;

public class gameover : MonoBehaviour {

	void OnCollisionEnter(Collision col){
		// Anything touching this collider drops the timer to 1, which ends the round in
		// cameraScript.
		cameraScript.GameTime=1f;	
	}
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
