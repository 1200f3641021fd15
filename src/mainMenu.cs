using UnityEngine;

public class mainMenu : MonoBehaviour {

	// Which menu screen shows; 0 is the first.
	public static int ScreenNo;
}
