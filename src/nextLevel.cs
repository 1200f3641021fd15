using UnityEngine;

public class nextLevel : MonoBehaviour {

	public static int loadNextLevel;
	public static float timeAfterhole;

	void OnCollisionEnter(Collision col){
		// The ball dropped in: cameraScript shows the cleared overlay and counts the time from here.
		loadNextLevel=1;
		timeAfterhole=0;
	}
}
