/*
 * Each frame, turns the current touches into presses on on-screen control buttons and into player
 * shots. Update runs the left pass (move buttons, raycast against layerMask) when checkLeft is
 * set, then the right pass (turn and jump buttons, against otherLayerMask) when checkRight is set,
 * then always the shot pass against finalLayerMask. Each pass casts a ray from the main camera
 * through every touch position. It writes press state, the touch itself, its start position and
 * the sprite colour onto the MenuButton and TouchInput components of the button objects. The left
 * pass keeps one move button pressed at a time through buttonIndex and checkButtons, and the right
 * pass widens the turn button's collider while it is held.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by each button's MenuButton.buttonNum, so element i must be the object whose
    /// buttonNum is i. checkButtons calls GetComponent on every element, so no slot may be left
    /// empty.
    /// </summary>
    public GameObject[] moveButtons;
    public GameObject turnButton;
    public GameObject jumpButton;
    public GameObject pauseButton;
    public GameObject chargeButton;
    public GameObject sheepButton;

    //movement variables
    public GameObject player;
    public bool[] isShooting = { true, true };

    public GameObject currentSheepButtton;
    public GameObject currentChargeButton;
    public GameObject currentPauseButton;
    /// <summary>
    /// The jump and turn objects last hit by a beginning touch. Later releases and box touches only
    /// act when these are set and still carry the matching tag.
    /// </summary>
    public GameObject currentJumpButton;
    /// <summary>
    /// Indexed by buttonNum like moveButtons, so it needs at least as many slots. Slot buttonIndex
    /// holds the move button that is pressed now.
    /// </summary>
    public GameObject[] currentMoveButton;
    public GameObject currentTurnButton;

    /// <summary>
    /// Gate the two button passes in Update; makeShots does not depend on them.
    /// </summary>
    public bool checkLeft;
    public bool checkRight;

    public GameObject cursorObject;
    /// <summary>
    /// Indexed by touch index, so it needs one slot per touch that can be down at once. A slot is
    /// overwritten with a new instance each frame its touch hits a layerMask collider.
    /// </summary>
    public GameObject[] cursor;

    //sound stuff

    public AudioClip clickSound;

    /// <summary>
    /// layerMask feeds the move-button pass, otherLayerMask the turn/jump pass, and finalLayerMask
    /// the shot pass.
    /// </summary>
    public LayerMask layerMask;
    public LayerMask otherLayerMask;
    public LayerMask finalLayerMask;
    /// <summary>
    /// Holds the ToString text of the collider hit by the most recent beginning touch in the shot
    /// pass.
    /// </summary>
    public string colliderString;

    /// <summary>
    /// buttonNum of the move button pressed most recently; checkButtons releases every other move
    /// button.
    /// </summary>
    public int buttonIndex;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        // The left pass runs before the right pass, so the left pass has already updated the move
        // buttons when turn and jump are handled in the same frame.
        if(checkLeft)
        manageLeftTouches();

        if(checkRight)
        manageRightTouches();
        
        // Runs every frame whatever checkLeft and checkRight are, so shots work even when both
        // button passes are off.
        makeShots();
    }

    private void manageLeftTouches()
    {
        if (Input.touchCount > 0)
        {
            // The loop index i also picks the cursor slot, so touch 0 always owns cursor[0].
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                RaycastHit hit;

                Ray ray = Camera.main.ScreenPointToRay(t.position);

                // The ray is 100 world units long; a button further from the camera than that is
                // never hit.
                if (Physics.Raycast(ray, out hit, 100, layerMask))
                {
                    if (cursorObject != null)
                    {
                        // x and y come from the touch's world point and z is the near clip plane.
                        // The new cursor is handed the touch so it can track that finger.
                        cursor[i] = Instantiate(cursorObject, new Vector3(Camera.main.ScreenToWorldPoint(t.position).x, Camera.main.ScreenToWorldPoint(t.position).y, Camera.main.nearClipPlane), transform.rotation) as GameObject;
                        cursor[i].GetComponent<TouchCursor>().myTouch = t;
                    }

					// A finger landing on a move button sets the text to the hover RGB with alpha
					// 1, because the three-argument Color constructor fills alpha with 1. It also
					// marks the button pressed and stores the touch.
					if (t.phase == TouchPhase.Began && hit.collider != null) {
		
						if (hit.collider.tag == "Move Button") {
							moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<MenuButton> ().textObject.GetComponent<GUIText> ().color = new Color (moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<MenuButton> ().hoverColor.r, moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<MenuButton> ().hoverColor.g, moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<MenuButton> ().hoverColor.b);
							moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<MenuButton> ().isPressedDown = true;
							moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<TouchInput> ().myTouch = t;

							// An x of 0 means "no start yet", because each release writes (0,0).
							// For example, after a release a press at (120,40) stores it, and
							// later touches keep (120,40) until the next release.
							if (moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<TouchInput> ().startTouchPos.x == 0) {
								moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<TouchInput> ().startTouchPos = t.position;
							}

							if (moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<MenuButton> ().myRenderer != null) {
								moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<MenuButton> ().myRenderer.color = moveButtons [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum].GetComponent<MenuButton> ().SpriteHoverColor;
							}

							// The button becomes the current one for its slot and the new
							// buttonIndex. checkButtons then releases every other move button, so
							// only one stays pressed.
							currentMoveButton [hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum] = hit.collider.gameObject;
							buttonIndex = hit.collider.gameObject.GetComponent<MenuButton> ().buttonNum;
							checkButtons ();
						} 
					}
                    //drag over
                    if (moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum] != null && moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().isPressedDown == false)
                    {
                        // A finger sliding onto a move button that is not yet pressed presses it,
                        // the same way a fresh touch would.
                        if (t.phase == TouchPhase.Moved && hit.collider.tag == "Move Button")
                        {
                            moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().isPressedDown = true;

                            if (moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().startTouchPos.x == 0)
                            {
                                moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().startTouchPos = t.position;
                            }

                            // A horizontal step of more than 3 pixels in one frame counts as
                            // moving. For example, deltaPosition.x of -5 sets startedMoving, while
                            // 2 leaves it as it was.
                            if (t.deltaPosition.x > 3 || t.deltaPosition.x < -3)
                            {
                                moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().startedMoving = true;
                            }

                            // Runs before buttonIndex is overwritten below, so the button that was
                            // current is the one released and given back its normal colour.
                            if (currentMoveButton[buttonIndex] != null && currentMoveButton[buttonIndex] != hit.collider.gameObject)
                            {
                                currentMoveButton[buttonIndex].GetComponent<MenuButton>().isPressedDown = false;

                                if (currentMoveButton[buttonIndex].GetComponent<MenuButton>().myRenderer != null)
                                {
                                    currentMoveButton[buttonIndex].GetComponent<MenuButton>().myRenderer.color = currentMoveButton[buttonIndex].GetComponent<MenuButton>().SpriteNormalColor;
                                }
                            }

                            currentMoveButton[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum] = hit.collider.gameObject;
                            buttonIndex = hit.collider.gameObject.GetComponent<MenuButton>().buttonNum;
                            moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().myTouch = t;
                            if (moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().myRenderer != null)
                            {
                                moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().myRenderer.color = moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().SpriteHoverColor;
                            }
                            // Clears press state on all other move buttons after the slide has
                            // switched buttons.
                            checkButtons();
                        }
                    }
                    //stationary hover
                    if (moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum] != null && moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().isPressedDown == false)
                    {
                        // A finger resting on a move button that is not pressed presses it as a
                        // slide would. Unlike the slide, it does not call checkButtons, so other
                        // buttons are released only through the current-button check below.
                        if (t.phase == TouchPhase.Stationary && hit.collider.tag == "Move Button")
                        {
                            moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().isPressedDown = true;

                            if (moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().startTouchPos.x == 0)
                            {
                                moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().startTouchPos = t.position;
                            }

                            if (t.deltaPosition.x > 3 || t.deltaPosition.x < -3)
                            {
                                moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().startedMoving = true;
                            }

                            if (currentMoveButton[buttonIndex] != null && currentMoveButton[buttonIndex] != hit.collider.gameObject)
                            {
                                currentMoveButton[buttonIndex].GetComponent<MenuButton>().isPressedDown = false;
                                if (currentMoveButton[buttonIndex].GetComponent<MenuButton>().myRenderer != null)
                                {
                                    currentMoveButton[buttonIndex].GetComponent<MenuButton>().myRenderer.color = currentMoveButton[buttonIndex].GetComponent<MenuButton>().SpriteNormalColor;
                                }
                            }

                            currentMoveButton[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum] = hit.collider.gameObject;
                            buttonIndex = hit.collider.gameObject.GetComponent<MenuButton>().buttonNum;
                            moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().myTouch = t;
                            if (moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().myRenderer != null)
                            {
                                moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().myRenderer.color = moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().SpriteHoverColor;
                            }
                        }

                    }

                    //hover end

                    if (moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum] != null)
                    {
                        // Lifting a finger over a move button clears its press and its
                        // startedMoving flag. Resetting the start to (0,0) lets the next press
                        // record a new start position.
                        if (t.phase == TouchPhase.Ended && hit.collider.tag == "Move Button" && currentMoveButton[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].tag == "Move Button")
                        {
                            moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().isPressedDown = false;
                            moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().startTouchPos = new Vector2(0, 0);
                            moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<TouchInput>().startedMoving = false;

                            if (moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().myRenderer != null)
                            {
                                moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().myRenderer.color = moveButtons[hit.collider.gameObject.GetComponent<MenuButton>().buttonNum].GetComponent<MenuButton>().SpriteNormalColor;
                            }
                        }
                    }

                    // A touch landing on the surrounding box while the current move button is held
                    // releases the button at buttonIndex, not the one under the finger.
                    if (hit.collider.tag == "Move Button Box" && currentMoveButton[buttonIndex] != null && currentMoveButton[buttonIndex].GetComponent<MenuButton>().isPressedDown == true)
                    {
                        moveButtons[buttonIndex].GetComponent<MenuButton>().isPressedDown = false;
                        moveButtons[buttonIndex].GetComponent<TouchInput>().startTouchPos = new Vector2(0, 0);
                        moveButtons[buttonIndex].GetComponent<TouchInput>().startedMoving = false;

                        if (moveButtons[buttonIndex].GetComponent<MenuButton>().myRenderer != null)
                        {
                            moveButtons[buttonIndex].GetComponent<MenuButton>().myRenderer.color = moveButtons[buttonIndex].GetComponent<MenuButton>().SpriteNormalColor;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Handles the turn and jump buttons. Unlike the left pass, it tracks one object of each kind
    /// through turnButton, jumpButton, currentTurnButton and currentJumpButton.
    /// </summary>
    private void manageRightTouches()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                RaycastHit hit;

                Ray ray = Camera.main.ScreenPointToRay(t.position);

                // Only colliders on otherLayerMask count, so move buttons on layerMask are not
                // seen here unless the masks overlap.
                if (Physics.Raycast(ray, out hit, 100, otherLayerMask))
                {
                    //touch did  begin
                    if (t.phase == TouchPhase.Began && hit.collider != null)
                    {
                        // Pressing turn works like a move press. It also widens the hit collider
                        // to 18 by 4.8, so rays across a wider strip keep hitting the button while
                        // it is held; each release path sets it back to 6.4 by 4.8.
                        if (hit.collider.tag == "Turn Button")
                        {
                            turnButton.GetComponent<MenuButton>().textObject.GetComponent<GUIText>().color = new Color(turnButton.GetComponent<MenuButton>().hoverColor.r, turnButton.GetComponent<MenuButton>().hoverColor.g, turnButton.GetComponent<MenuButton>().hoverColor.b);
                            turnButton.GetComponent<MenuButton>().isPressedDown = true;
                            turnButton.GetComponent<TouchInput>().myTouch = t;

                            if (turnButton.GetComponent<TouchInput>().startTouchPos.x == 0)
                            {
                                turnButton.GetComponent<TouchInput>().startTouchPos = t.position;
                            }


                            if (turnButton.GetComponent<MenuButton>().myRenderer != null)
                            {
                                turnButton.GetComponent<MenuButton>().myRenderer.color = turnButton.GetComponent<MenuButton>().SpriteHoverColor;
                            }
                            currentTurnButton = hit.collider.gameObject;
                           
                            currentTurnButton.GetComponent<BoxCollider>().size = new Vector3(18, 4.8f, 1);

                        }


                        // Pressing jump works like the turn press but leaves the collider size as
                        // it is. Nothing here sets Player.jump to true; the release below only
                        // clears it.
                        if (hit.collider.tag == "Jump Button")
                        {
                            jumpButton.GetComponent<MenuButton>().textObject.GetComponent<GUIText>().color = new Color(jumpButton.GetComponent<MenuButton>().hoverColor.r, jumpButton.GetComponent<MenuButton>().hoverColor.g, jumpButton.GetComponent<MenuButton>().hoverColor.b);
                            jumpButton.GetComponent<MenuButton>().isPressedDown = true;
                            jumpButton.GetComponent<TouchInput>().myTouch = t;

                            if (jumpButton.GetComponent<TouchInput>().startTouchPos.x == 0)
                            {
                                jumpButton.GetComponent<TouchInput>().startTouchPos = t.position;
                            }
                            if (jumpButton.GetComponent<MenuButton>().myRenderer != null)
                            {
                                jumpButton.GetComponent<MenuButton>().myRenderer.color = jumpButton.GetComponent<MenuButton>().SpriteHoverColor;
                            }
                            currentJumpButton = hit.collider.gameObject;
                        }
                    }

                    //jump release
                    if (jumpButton != null)
                    {
                        // The release only acts when a beginning touch earlier set
                        // currentJumpButton. It plays the click at this object's position, resets
                        // press state and the start position, and clears the player's jump flag.
                        if (t.phase == TouchPhase.Ended && hit.collider.tag == "Jump Button" && currentJumpButton != null && currentJumpButton.tag == "Jump Button")
                        {
                            AudioSource.PlayClipAtPoint(clickSound, transform.position);
                            jumpButton.GetComponent<MenuButton>().isPressedDown = false;
                            jumpButton.GetComponent<TouchInput>().startTouchPos = new Vector2(0, 0);
                            jumpButton.GetComponent<TouchInput>().startedMoving = false;

                            if (jumpButton.GetComponent<MenuButton>().myRenderer != null)
                            {
                                jumpButton.GetComponent<MenuButton>().myRenderer.color = jumpButton.GetComponent<MenuButton>().SpriteNormalColor;
                            }

                            player.GetComponent<Player>().jump = false;
                        }
                    }

                    //turn drag
                    if (turnButton != null)
                    {
                        // While a finger slides on the turn button, only the stored touch is
                        // refreshed, so TouchInput sees the latest position and phase.
                        if (t.phase == TouchPhase.Moved && hit.collider.tag == "Turn Button" && currentTurnButton != null && currentTurnButton.tag == "Turn Button")
                        {
                            turnButton.GetComponent<TouchInput>().myTouch = t;
                        }
                    }
                    // A touch on the turn button's surrounding box releases turn and jump if they
                    // are held. Both colliders go back to 6.4 by 4.8, and both sprites return to
                    // their normal colour.
                    if (hit.collider.tag == "Turn Button Box" && currentTurnButton != null)
                    {
                        if (currentTurnButton.GetComponent<MenuButton>().isPressedDown == true)
                        {
                            currentTurnButton.GetComponent<MenuButton>().isPressedDown = false;
                            currentTurnButton.GetComponent<TouchInput>().startTouchPos = new Vector2(0, 0);
                            currentTurnButton.GetComponent<TouchInput>().startedMoving = false;
                            currentTurnButton.GetComponent<BoxCollider>().size = new Vector3(6.4f, 4.8f, 1);


                            if (currentTurnButton.GetComponent<MenuButton>().myRenderer != null)
                            {
                                currentTurnButton.GetComponent<MenuButton>().myRenderer.color = currentTurnButton.GetComponent<MenuButton>().SpriteNormalColor;
                            }
                        }

                        if (currentJumpButton != null && currentJumpButton.GetComponent<MenuButton>().isPressedDown == true)
                        {
                            currentJumpButton.GetComponent<MenuButton>().isPressedDown = false;
                            currentJumpButton.GetComponent<TouchInput>().startTouchPos = new Vector2(0, 0);
                            currentJumpButton.GetComponent<TouchInput>().startedMoving = false;
                            currentJumpButton.GetComponent<BoxCollider>().size = new Vector3(6.4f, 4.8f, 1);
                            if (currentJumpButton.GetComponent<MenuButton>().myRenderer != null)
                            {
                                currentJumpButton.GetComponent<MenuButton>().myRenderer.color = currentJumpButton.GetComponent<MenuButton>().SpriteNormalColor;
                            }
                        }
                    }
                }
                //turn button release
                if (turnButton != null)
                {
                    // Sits outside the raycast check. On a miss Physics.Raycast leaves
                    // hit.collider null, and the null test stops the release. The click plays
                    // whenever a finger lifts over the turn button, even if no press was recorded.
                    if (t.phase == TouchPhase.Ended && hit.collider != null && hit.collider.tag == "Turn Button")
                    {
                        AudioSource.PlayClipAtPoint(clickSound, transform.position);
                        if (currentTurnButton != null && currentTurnButton.tag == "Turn Button")
                        {
                            // A release with a recorded press resets the button and sets
                            // TouchInput.working to true. The collider shrinks back to its resting
                            // width.
                            turnButton.GetComponent<MenuButton>().isPressedDown = false;
                            turnButton.GetComponent<TouchInput>().startTouchPos = new Vector2(0, 0);
                            turnButton.GetComponent<TouchInput>().startedMoving = false;
                            turnButton.GetComponent<TouchInput>().working = true;

                            if (turnButton.GetComponent<MenuButton>().myRenderer != null)
                            {
                                turnButton.GetComponent<MenuButton>().myRenderer.color = turnButton.GetComponent<MenuButton>().SpriteNormalColor;
                            }

                            currentTurnButton.GetComponent<BoxCollider>().size = new Vector3(6.4f, 4.8f, 1);
                        }
                    }
                }

            }


        }
    }
    /// <summary>
    /// A beginning touch whose ray hits any finalLayerMask collider within 100 units never fires;
    /// only its collider text is recorded. A beginning touch that hits nothing calls Player.fire,
    /// but only once the player's started flag is set.
    /// </summary>
    void makeShots()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            RaycastHit hit;

            Ray ray = Camera.main.ScreenPointToRay(t.position);

            if (Physics.Raycast(ray, out hit, 100, finalLayerMask))
            {
                    if (t.phase == TouchPhase.Began)
                {

                    colliderString = hit.collider.ToString();
                }
            }
			else if(t.phase == TouchPhase.Began && player.GetComponent<Player> ().started)
			{
			// Called once for each beginning touch that misses, so two fingers landing in the same
			// frame call fire twice.
			player.GetComponent<Player> ().fire ();
			}
                
        }
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Releases every move button except buttonIndex. It clears press state and startedMoving, sets
    /// the start position to (0,0) and restores the normal sprite colour. For example, with three
    /// buttons and buttonIndex 1, only elements 0 and 2 are reset.
    /// </summary>
    void checkButtons()
    {
        for (int i = 0; i < moveButtons.Length; i++)
        {
            if (i != buttonIndex)
            {
                // Runs for every element without a null check, so each moveButtons slot must hold
                // an object with MenuButton and TouchInput components.
                moveButtons[i].GetComponent<MenuButton>().isPressedDown = false;
                moveButtons[i].GetComponent<TouchInput>().startTouchPos = new Vector2(0, 0);
                moveButtons[i].GetComponent<TouchInput>().startedMoving = false;

                if (moveButtons[i].GetComponent<MenuButton>().myRenderer != null)
                {
                    moveButtons[i].GetComponent<MenuButton>().myRenderer.color = moveButtons[i].GetComponent<MenuButton>().SpriteNormalColor;
                }
            }
        }
    }
}
