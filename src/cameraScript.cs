/*
 * Drives one level's camera and on-screen interface: Update follows the target from behind at a
 * damped height, counts down the level clock, and lets a touch drag orbit the camera and aim
 * pointer. Update also shows the pointer again once the target's Rigidbody stops after a reset.
 * OnGUI draws strokes and time on a 1280x800 layout, plus the pause, game-over and level-cleared
 * panels. Static flags are shared with other scripts: nextLevel.loadNextLevel opens the cleared
 * panel, and GameTime at 1 or less opens game over. Pause and game over set Time.timeScale to 0,
 * and Start sets it back to 1.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour {
	
	public Transform target;
	public Transform camera;
	public Transform flag;
	public Texture LevelClearedTexture, LevelPausedTexture, gmeOverTexture;
	public Texture blackPati;
	/// <summary>
	/// Stops the countdown in Update; set while the level-cleared panel is shown and cleared again
	/// in Start.
	/// </summary>
	public static bool gameEnded;
	public float Gamescore, highScore;
	public float minutes, seconds;
	public GameObject game;
	/// <summary>
	/// Static so other scripts such as gameover can change them. Statics keep their values across
	/// scene loads, so Start resets GameTime, while timeDelay starts at 7 and Update only advances
	/// it once something lowers it to 3 or less.
	/// </summary>
	public static float GameTime=120f, cameraMoveDirection=12,timeDelay=7;
	
	public static bool movment;
	float speed = 1;
	
	Vector3 abc=new Vector3(0,0,0);
	public static bool   blockMyCurser, handler;
	
	public GameObject tempPointer, Originalpointer;
	public static bool destroyMyBall;
	public bool instiateOnetime;
	public Vector3 pointerLoc;
	public static bool instiatemyStuff;
	/// <summary>
	/// Pixel rectangle whose x is read from Screen.width once, when the component is created.
	/// </summary>
	Rect shotCorner = new Rect(Screen.width - 200,0, 200, 200);
	Rect dragArea;
	public GUISkin myskin;
	
	public static bool gamePauseButton;
	
	public Font robotoBoldCondeced;
	public Font mistral;
	public Texture timeTexture,HitsTexture;
	public bool gmeOverBool;
	public GameObject pointerNew;
	
	public float distance = 12.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	public AudioClip bdSound,levelFailure,levelCleared2;
	public bool hitSoundOnceCleard;

	bool isGameOverAd=false;


	/// <summary>
	/// Resets the static flags because they would otherwise carry the previous level's state into
	/// this scene.
	/// </summary>
	void Start () {
		isGameOverAd=false;
	 	// The left three quarters of the screen accept camera drags, e.g. 960 of 1280 pixels.
	 	dragArea = new Rect(0, 0, (Screen.width * .75f), Screen.height);
		movment=false;
		blockMyCurser=false;
		nextLevel.loadNextLevel=0;
		GameTime=120f;
		gameEnded=false;
		gmeOverBool=false;
		hitSoundOnceCleard=false;
		
		Time.timeScale=1.0f;
		
		// GetInt returns 0 for a missing key, so background music plays until a nonzero value is
		// stored.
		if(PlayerPrefs.GetInt("music")==0){
			GetComponent<AudioSource>().loop=true;
			GetComponent<AudioSource>().clip=bdSound;
			GetComponent<AudioSource>().Play();
		}
		AdsManager.Instance.HideBanner();
	}
	
	/// <summary>
	/// Reads the stored best for the current scene index (1 to 20) into highScore and stores
	/// Gamescore if it is higher; other indexes leave highScore unchanged. It runs on every GUI
	/// pass of the cleared panel, so after a new record the next pass reads the new value back.
	/// </summary>
	void highScoreFinder(){
		
		
		switch(Application.loadedLevel){
		case 1: 
					highScore = PlayerPrefs.GetFloat("Level1_high_score");
					Debug.Log("Application.loadedLevel:"+Application.loadedLevel);
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level1_high_score", Gamescore);		
					}
					break;
		case 2: 
					highScore = PlayerPrefs.GetFloat("Level2_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level2_high_score", Gamescore);		
					}
					break;
		case 3: 
					highScore = PlayerPrefs.GetFloat("Level3_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level3_high_score", Gamescore);		
					}
					break;
		case 4: 
					highScore = PlayerPrefs.GetFloat("Level4_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level4_high_score", Gamescore);		
					}
					break;
		case 5: 
					highScore = PlayerPrefs.GetFloat("Level5_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level5_high_score", Gamescore);		
					}
					break;
		case 6: 
					highScore = PlayerPrefs.GetFloat("Level6_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level6_high_score", Gamescore);		
					}
					break;
		case 7: 
					highScore = PlayerPrefs.GetFloat("Level7_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level7_high_score", Gamescore);		
					}
					break;
		case 8: 
					highScore = PlayerPrefs.GetFloat("Level8_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level8_high_score", Gamescore);		
					}
					break;
		case 9: 
					highScore = PlayerPrefs.GetFloat("Level9_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level9_high_score", Gamescore);		
					}
					break;
		case 10: 
					highScore = PlayerPrefs.GetFloat("Level10_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level10_high_score", Gamescore);		
					}
					break;
		case 11: 
					highScore = PlayerPrefs.GetFloat("Level11_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level11_high_score", Gamescore);		
					}
					break;
		case 12: 
					highScore = PlayerPrefs.GetFloat("Level12_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level12_high_score", Gamescore);		
					}
					break;
		case 13: 
					highScore = PlayerPrefs.GetFloat("Level13_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level13_high_score", Gamescore);		
					}
					break;
		case 14: 
					highScore = PlayerPrefs.GetFloat("Level14_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level14_high_score", Gamescore);		
					}
					break;
		case 15: 
					highScore = PlayerPrefs.GetFloat("Level15_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level15_high_score", Gamescore);		
					}
					break;
		case 16: 
					highScore = PlayerPrefs.GetFloat("Level16_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level16_high_score", Gamescore);		
					}
					break;
		case 17: 
					highScore = PlayerPrefs.GetFloat("Level17_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level17_high_score", Gamescore);		
					}
					break;
		case 18: 
					highScore = PlayerPrefs.GetFloat("Level18_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level18_high_score", Gamescore);		
					}
					break;
		case 19: 
					highScore = PlayerPrefs.GetFloat("Level19_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level19_high_score", Gamescore);		
					}
					break;
		case 20: 
					highScore = PlayerPrefs.GetFloat("Level20_high_score");
					if(Gamescore>highScore){
						PlayerPrefs.SetFloat("Level20_high_score", Gamescore);		
					}
					break;
				}
	}

	void Awake(){
	}
	
	void OnGUI(){
		
		// Scales the fixed 1280x800 layout to the real screen, e.g. 1920x1200 gives a factor of
		// 1.5 on both axes.
		Vector3 s = new Vector3(Screen.width / 1280f, Screen.height / 800f, 1);	
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, s);
		
		GUIStyle myStyle=new GUIStyle(GUI.skin.label);
		GUIStyle myStyle2=new GUIStyle(GUI.skin.label);
		
		myStyle2.fontSize=45;
		myStyle.fontSize=45;
		
		myStyle.normal.textColor=Color.white;
		myStyle2.normal.textColor=Color.white;
		
		myStyle.font=mistral;
		myStyle2.font=robotoBoldCondeced;
		
		GUI.DrawTexture(new Rect(1010f,100,270,54), HitsTexture);
		GUI.DrawTexture(new Rect(0f,100.0f,270,54), timeTexture);
		GUI.Label(new Rect(30.0f,40.0f,250,80), "STROKES", myStyle);
		GUI.Label(new Rect(110.0f,98,250,80), ""+shooterScript.TotalStokes, myStyle);
		GUI.Label(new Rect(1125.0f,40.0f,250,80), "TIME", myStyle);
		// With GameTime 75.4, minutes is 1 and seconds is 15, shown as "01:15".
		GUI.Label(new Rect(1120.0f,98,250,80), "0"+minutes+":"+seconds, myStyle);
		
		// The pause toggle is hidden once the game is over; each press also requests an ad.
		if (!gmeOverBool && GUI.Button(new Rect(20f, 650f, 90f, 107f), "", myskin.customStyles[2])  ) {
			// A second press, while paused, resumes.
			Time.timeScale=gamePauseButton?1.0f:0.0f;
			print("pause button ad");
			AdsManager.Instance.ShowStartApp();
			gamePauseButton=!gamePauseButton;
 		}
		
		// The pause panel buttons resume, restart this scene, or return to the main menu, and each
		// resets timeScale to 1.
		if(gamePauseButton){
			GUI.DrawTexture(new Rect(0,0, 1280f, 800f), blackPati);
			GUI.DrawTexture(new Rect(290f,220,648,93), LevelPausedTexture);
			if (GUI.Button(new Rect(800f, 438.0f, 350f, 120f), "", myskin.customStyles[3])  ) {
				Time.timeScale=1.0f;
				gamePauseButton=false;
			}
			if (GUI.Button(new Rect(508f, 450.0f, 300f, 100f), "", myskin.customStyles[4])  ) {
				Time.timeScale=1.0f;
				gamePauseButton=false;
				gmeOverBool=false;
				Application.LoadLevel(Application.loadedLevel);
			}
			if (GUI.Button(new Rect(185f, 450.0f, 300f, 100f), "", myskin.customStyles[5])  ) {
				Application.LoadLevel("mainMenu");
				gamePauseButton=false;
				mainMenu.ScreenNo=0;
				Time.timeScale=1.0f;
			}
			
		}
		
		// Reached either by the countdown or by gameover's collision handler, which sets GameTime
		// to 1.
		if (GameTime <= 1) {
			gmeOverBool=true;
			Time.timeScale=0.0f;
			// OnGUI runs several times a frame, so this flag keeps the ad and the sound to one per scene load.
			if(!isGameOverAd){
				isGameOverAd=true;
				Debug.Log("level fail ad");
				AdsManager.Instance.ShowHeyzappadd();
				if(PlayerPrefs.GetInt("sound")==0){
					GetComponent<AudioSource>().PlayOneShot(levelFailure);
				}
			}
		}
		
		// The pause panel takes precedence, so the game-over panel is hidden while paused.
		if(gmeOverBool&&!gamePauseButton){
			
			GUI.DrawTexture(new Rect(0,0, 1280f, 800f), blackPati);
			GUI.DrawTexture(new Rect(290f,250f,648,93), gmeOverTexture);
			if (GUI.Button(new Rect(330f, 445.0f, 250f, 100f), "",myskin.customStyles[33])  ) {
				Time.timeScale=1.0f;
				mainMenu.ScreenNo=0;
				GameTime=120f;
				Application.LoadLevel("mainMenu");
			}
			if (GUI.Button(new Rect(610.0f, 445.0f, 285f, 90f), "", myskin.customStyles[34])  ) {
				Time.timeScale=1.0f;
				Application.LoadLevel(Application.loadedLevel);
				GameTime=120f;
				}
		}
		
		// Opened when nextLevel sets loadNextLevel to 1; timeAfterhole counts up while the panel
		// is shown.
		if(nextLevel.loadNextLevel==1&&!gamePauseButton){
			nextLevel.timeAfterhole+=Time.deltaTime;
			GUI.DrawTexture(new Rect(0,0, 1280f, 800f), blackPati);
			GUI.DrawTexture(new Rect(290f,140.0f,648,93), LevelClearedTexture);
			
			// The sound and interstitial fire once, the first time timeAfterhole falls between 2
			// and 3.
			if(!hitSoundOnceCleard && nextLevel.timeAfterhole >= 2.0f && nextLevel.timeAfterhole <= 3.0f){
				hitSoundOnceCleard=true;
				if(PlayerPrefs.GetInt("sound")==0){
					GetComponent<AudioSource>().PlayOneShot(levelCleared2);
				}
				Debug.Log("levelCleared");
				AdsManager.Instance.ShowInterstitial();
			}
			
			// Freezes the countdown so the score below stays fixed.
			gameEnded=true;
			
			// The remaining time is the score, e.g. clearing with 83.7 seconds left scores 83.
			Gamescore=Mathf.Floor(GameTime);
			highScoreFinder();
			
			GUI.Label(new Rect(460.0f,290.0f,340,80), "SCORE: "+Gamescore, myStyle2);
			GUI.Label(new Rect(460.0f,240.0f,340,80), "HIGHSCORE: "+highScore, myStyle2);
			GUI.Label(new Rect(460.0f,340.0f,340,80), "STROKES: "+shooterScript.TotalStokes, myStyle2);
			
			
			
			if (GUI.Button(new Rect(185.0f, 450.0f, 182f, 62f), "", myskin.customStyles[33])  ) {
				Application.LoadLevel("mainMenu");
				mainMenu.ScreenNo=0;
				// Each cleared-panel button stores "on" under a key two above the current scene
				// index, e.g. scene 3 writes key "5".
				PlayerPrefs.SetString(""+(Application.loadedLevel+2),"on");
			}
			if (GUI.Button(new Rect(508.0f, 450.0f, 281f, 62f), "", myskin.customStyles[34])  ) {
				Application.LoadLevel(Application.loadedLevel);
				PlayerPrefs.SetString(""+(Application.loadedLevel+2),"on");
				}
			// Scene 20 is treated as the last level, so its next button returns to the main menu.
			if (GUI.Button(new Rect(885.0f, 438.0f, 184f, 62f), "", myskin.customStyles[35])  ) {
				if(Application.loadedLevel==20){
					Application.LoadLevel("mainMenu");
					mainMenu.ScreenNo=0;
				}else{
					Application.LoadLevel(Application.loadedLevel+1);
				}
				PlayerPrefs.SetString(""+(Application.loadedLevel+2),"on");
				}
			
			
		}
		
		
	}
	// Update is called once per frame
	void Update () {
		// Escape toggles pause, except while the game-over panel is up, where it changes nothing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (gmeOverBool&&!gamePauseButton) {
				gmeOverBool=true;
				gamePauseButton=false;
			}else{
				gamePauseButton=!gamePauseButton;
				if(gamePauseButton){
					Time.timeScale=0.0f;
					AdsManager.Instance.ShowStartApp();
				}else{
					Time.timeScale=1.0f;
				}
			}
		}
		
		// Time.deltaTime is 0 while timeScale is 0, so pausing and game over also halt the clock.
		if(!gameEnded){
			GameTime -= Time.deltaTime;
			minutes = Mathf.Floor(GameTime/60);
			seconds = Mathf.Floor(GameTime%60);
		}
		
		// Once timeDelay passes 3 it stops growing, so it rests just above 3.
		if(timeDelay<=3){
			timeDelay+=Time.deltaTime;
		}
		
		// Hides the pointer once after shooterScript reports the release; destroyMyBall stays true
		// until another script clears it.
		if(destroyMyBall==false && shooterScript.buttonRelease2==true){
			destroyMyBall=true;
			pointerNew.SetActive(false);
		}
		if(shooterScript.resetGame&&!instiatemyStuff){
			// Round equals 3 for values from 2.5 up to 3.5, which covers where timeDelay comes to
			// rest. The two speed checks together only pass when the target is fully at rest.
			if(Mathf.Round(timeDelay)==3){
				if(target.GetComponent<Rigidbody>().velocity.magnitude<=1.3f){
					if(target.GetComponent<Rigidbody>().velocity.magnitude==0.0f){
						instiatemyStuff=true;
						shooterScript.resetGame=false;
						movment=false;
						pointerNew.SetActive(true);
					}
				}
			}
		}	

		// Camera follow: keep the current yaw, stand distance behind the target, and ease toward
		// height above it.
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;

		// Damp the height
		float currentHeight = transform.position.y;
		// Moves a fraction heightDamping*deltaTime of the gap each frame, e.g. 2 at 60 fps closes
		// about 3.3% per frame.
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		Vector3 cameraPosition = target.position;
		// Steps back along the camera's own yaw, so the view direction set by drags is kept.
		cameraPosition -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		cameraPosition.y=currentHeight;
		transform.position=cameraPosition;
		// Always look at the target
		transform.LookAt (target);
		if(shooterScript.resetGame){
			Debug.Log("Reset");
		}
		
			// Bottom-right 200x200 pixels (mouse origin bottom-left) is kept clear of camera drags.
			if (shotCorner.Contains(Input.mousePosition)){
				handler=true;
				blockMyCurser=true;
			}else{
				blockMyCurser=false;
			}
		
		
		
		//green control
			if(Input.touchCount>=1&&!movment&&!blockMyCurser){
				if ( Input.GetTouch(0).phase == TouchPhase.Moved &&  dragArea.Contains(Input.mousePosition)){
					transform.RotateAround(target.position,Vector3.up, Input.GetAxis ("Mouse X") * 2);
					tempPointer.transform.RotateAround(target.position,Vector3.up, Input.GetAxis ("Mouse X") * 2);
					Debug.Log("down");
					
				}
			}
		
		
		// Forces a fixed downward pitch after LookAt, keeping LookAt's yaw while discarding its
		// pitch.
		transform.eulerAngles = new Vector3(8.269979f, transform.eulerAngles.y, transform.eulerAngles.z);
	}
}
