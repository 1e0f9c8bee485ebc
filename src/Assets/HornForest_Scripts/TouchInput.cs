/*
 * Turns the pressed state of an on-screen pad button into input flags on the Player component.
 * Each frame Update copies isPressedDown from the MenuButton on the same object. Then it picks a
 * Player flag by buttonNum: 0–7 are the eight move directions, 8 is turning and 9 is jumping.
 * Pressing sets the flag and releasing clears it, so the flags act as held inputs until the button
 * lets go.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour {

	public GameObject ship;
	public int buttonNum;
	public MenuButton buttonComponent;
	public Vector2 startTouchPos;
	public bool isPressed = false;
	public Touch myTouch;
	public bool startedMoving = false;
	public bool startedFiring = false;
	public bool pausePress = false;
	public bool pauseStarted = false;
	public bool chargePressed = false;
	public bool startedSprinting = false;
	public bool startedTurbo = false;
	public GameObject itemCarrier;
	public GameObject Snack;
	public Color fullChargeColor = Color.red;
	public Color coolDownColor = Color.blue;
	public SpriteRenderer myRenderer;
	public float fullChargeFlash;
	public float coolDownFlash;
	public bool colorFlashing = false;
	public GameObject player;

	public bool touchMove;
	public Vector3 mousePos;
	public Vector3 moveTo;
	public float distance;
	public Vector3 exactPoint;
	public Vector2 nextMove;
	public bool working = false;

	// Use this for initialization
	void Start () {
		// Stores the pad's resting position as the reference point for the turn control. The
		// Vector2 conversion drops z.
		startTouchPos = this.transform.position;  //the default position of the pad control
		// Without a MenuButton, buttonNum keeps its default of 0 and Update never refreshes
		// isPressed.
		if(GetComponent<MenuButton> () != null) {
			buttonComponent = GetComponent<MenuButton>();
			buttonNum = buttonComponent.buttonNum;  //getting what button num the touch object corresponds to
		}

		

		myRenderer = GetComponent<SpriteRenderer>();

		// Update uses player with no null check, so an object tagged Player has to exist when
		// Start runs.
		if( GameObject.FindGameObjectWithTag("Player") != null) {
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}

	// Update is called once per frame
	void Update () {

		//if the button component exists, set the isPressed var
		if (buttonComponent != null) {
			isPressed = buttonComponent.isPressedDown;
		} 


		#region Reset Buttons

		// startedSprinting is cleared only here, when the forward button is not pressed.
		if (buttonNum == 0 && !isPressed) {
			startedSprinting = false;
		}

		#endregion
		//assign functions to offset pad positions depending on touching/letting go
		if (isPressed) {
			if( buttonNum == 0) {
				player.GetComponent<Player>().moveForward = true;
			}
			if( buttonNum == 1) {
				player.GetComponent<Player>().moveFrontRight = true;
			}
			if( buttonNum == 2) {
				player.GetComponent<Player>().moveRight = true;
			}
			if( buttonNum == 3) {
				player.GetComponent<Player>().moveBackRight = true;
			}
			if( buttonNum == 4) {
				player.GetComponent<Player>().moveBackward = true;
			}
			if( buttonNum == 5) {
				player.GetComponent<Player>().moveBackLeft = true;
			}
			if( buttonNum == 6) {
				player.GetComponent<Player>().moveLeft = true;
			}
			if( buttonNum == 7) {
				player.GetComponent<Player>().moveFrontLeft = true;
			}
			if( buttonNum == 8) {
				// Turning uses a 45-unit dead zone around the reference x. With startTouchPos.x =
				// 200, a touch at 150 turns left and one at 250 turns right. Between 155 and 245
				// neither flag changes, so the last turn direction stays set.
				if( this.myTouch.position.x < (startTouchPos.x - 45f)) {
					player.GetComponent<Player>().turnLeft = true;
					player.GetComponent<Player>().turnRight = false;
				}
				if( this.myTouch.position.x > (startTouchPos.x + 45f)) {
					player.GetComponent<Player>().turnRight = true;
					player.GetComponent<Player>().turnLeft = false;
				}
			}
			// Jump is set only in the frame the touch begins, so holding the button does not keep
			// setting it. Releasing the button clears the flag in the branch below.
			if( buttonNum == 9 && myTouch.phase == TouchPhase.Began) {
				player.GetComponent<Player>().jump = true;
			}
		} else {
			if( buttonNum == 0) {
				player.GetComponent<Player>().moveForward = false;
				player.rigidbody.AddRelativeForce(0, 0, 0);
			}
			if( buttonNum == 1) {
				player.GetComponent<Player>().moveFrontRight = false;
				player.rigidbody.AddRelativeForce(0, 0, 0);
				
			}
			if( buttonNum == 2) {
				player.GetComponent<Player>().moveRight = false;
				player.rigidbody.AddRelativeForce(0, 0, 0);
			}
			if( buttonNum == 3) {
				player.GetComponent<Player>().moveBackRight = false;
				player.rigidbody.AddRelativeForce(0, 0, 0);
			}
			if( buttonNum == 4) {
				player.GetComponent<Player>().moveBackward = false;
				player.rigidbody.AddRelativeForce(0, 0, 0);
			}
			if( buttonNum == 5) {
				player.GetComponent<Player>().moveBackLeft = false;
				player.rigidbody.AddRelativeForce(0, 0, 0);
			}
			if( buttonNum == 6) {
				player.GetComponent<Player>().moveLeft = false;
				player.rigidbody.AddRelativeForce(0, 0, 0);
			}
			if( buttonNum == 7) {
				player.GetComponent<Player>().moveFrontLeft = false;
				player.rigidbody.AddRelativeForce(0, 0, 0);
			}
			// Releasing the turn button clears both directions, since either one may have been
			// set.
			if( buttonNum == 8) {
				player.GetComponent<Player>().turnLeft = false;
				player.GetComponent<Player>().turnRight = false;
			}
			if( buttonNum == 9) {
				player.GetComponent<Player>().jump = false;
			}
		}

		//if the touch has ended, reset the turn control
		if (myTouch.phase == TouchPhase.Ended && buttonNum == 8) {
			// When a turn touch ends, both turn flags are cleared and the reference position is
			// zeroed. The MenuButton is also marked released directly, so next frame isPressed
			// reads false and the release branch runs.
			player.GetComponent<Player>().turnLeft = false;
			player.GetComponent<Player>().turnRight = false;
			startTouchPos = new Vector2(0,0);
			GetComponent<MenuButton>().isPressedDown = false;
		}

	}

	void OnGUI() {

	}
}
