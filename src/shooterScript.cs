using UnityEngine;

public class shooterScript : MonoBehaviour {

	public static int TotalStokes;
	public static bool buttonRelease2, resetGame;
	public Rigidbody ball;
	public Transform camera;
	public float power;

	void Start () {
		TotalStokes=0;
		buttonRelease2=false;
		resetGame=false;
	}

	void Update () {
		// A release over the shot corner while aiming sends the ball along the camera's flat facing.
		if(Input.GetMouseButtonUp(0) && cameraScript.blockMyCurser && !cameraScript.movment){
			Vector3 direction=ball.transform.position-camera.position;
			direction.y=0;
			ball.velocity=direction.normalized*power;
			TotalStokes++;
			buttonRelease2=true;
			resetGame=true;
			// cameraScript hides the pointer, then brings it back once the ball rests.
			cameraScript.movment=true;
			cameraScript.timeDelay=0;
			cameraScript.destroyMyBall=false;
			cameraScript.instiatemyStuff=false;
		}
	}
}
