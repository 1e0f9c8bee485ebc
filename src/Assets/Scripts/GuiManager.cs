/*
 * Draws the start instructions and the game-over screen, and starts the game. Each frame it copies
 * the player's kill count and, while no game runs, fires the shared start event on the Start
 * button in desktop mode or on a single new touch in touch mode. Its own start and over handlers
 * flip which text OnGUI draws. A restart after game over also resets the listed on-screen buttons.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour {
	

    public GUIText TitleText;
    public GUIText MoveText;
    public GUIText MouseText;
    public GUIText ActionText;
    public GUIText GameOverText;	

	/// <summary>
	/// startText and OverText select which block OnGUI draws; during play both are false.
	/// </summary>
	public bool startText;
	public bool OverText;
	
	public bool isTouching;
	
	Player playerComponent;
	bool gameStarted;
		
	public AudioClip gameOverSound;
	
	public int kubesKilled;

	public GameObject[] buttonsToTurnOff;

    // Use this for initialization

	void Start () 
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		
		startText = true;
		GameOverText.enabled = false;

    }
    
    // Update is called once per frame
    void Update () 
	{
		GameObject playerSphere = GameObject.FindGameObjectWithTag("Player");
		// The player is looked up every frame, so the total shown on the game-over screen is the
		// count at the moment the game ended.
		playerComponent = playerSphere.GetComponent<Player>();

		kubesKilled = playerComponent.KubesKilled;
		
		// gameStarted stops the start event from firing again while a game runs; it is set by the
		// GameStart handler and cleared by GameOver.
		if ((Input.GetButtonDown("Start") && !gameStarted && !isTouching))
		{	
			GameEventManager.TriggerGameStart();
		}
		
		if((isTouching && Input.touchCount == 1) && (Input.touches[0].phase == TouchPhase.Began) && !gameStarted)
		{
			GameEventManager.TriggerGameStart();
		}
	}
	
	void GameStart()
	{
		// OverText is true only after a previous game has ended, so buttons are reset on restarts
		// but not on the first start.
		if (OverText == true)
		{
			turnOffButtons();
		}
		startText = false;
		OverText = false;
		gameStarted = true;
	}
	
	void GameOver()
	{
		OverText = true;
		AudioSource.PlayClipAtPoint(gameOverSound, transform.position);
		gameStarted = false;
	}
	void OnGUI()
	{
		GUI.skin.label.fontSize = 50;
		if(startText == true)
		{
			if (!isTouching)
			{
				GUI.Label(new Rect(0, 0, 1000, 200), "Run for your life, it's the Killer Cubes!");
				GUI.Label(new Rect(0, 45, 1000, 200), "Use W, A, S, D to Move, and shift to run.");
				GUI.Label(new Rect(0, 90, 1000, 200), "Use the Mouse turn the camera and shoot.");
				GUI.Label(new Rect(0, 135, 1000, 200), "and use the space bar to jump.");
				GUI.Label(new Rect(0, 180, 1000, 200), "Press return to start the game.");
			}
			else
			{
				GUI.Label(new Rect(0, 0, 1000, 200), "Run for your life, it's the Killer Cubes!");
				GUI.Label(new Rect(0, 55, 1000, 200), "Press the move buttons to move in a direction");
				GUI.Label(new Rect(0, 160, 1000, 200), "Use the turn button to rotate.");
				GUI.Label(new Rect(0, 215, 1000, 200), "press the jump button to...jump.");
				GUI.Label(new Rect(0, 275, 900, 200), "Press anywhere on the screen to fire, and also start the game.");
			}
		}
		if(OverText == true)
		{
			GUI.Label(new Rect(500, 400, 600, 200), "GAME OVER!");
			GUI.Label(new Rect(300, 500, 800, 200), "You Killed a total of: " + kubesKilled + " Kubes");
			if (!isTouching)
			{
				GUI.Label(new Rect(300, 600, 600, 200), "Press return to start again.");
			}
			else
			{
				GUI.Label(new Rect(300, 600, 600, 200), "Tap the screen to restart.");
			}
		}
	}
	
	/// <summary>
	/// Clears the pressed and touch-drag state on each listed button and restores its normal sprite
	/// colour; every entry needs both MenuButton and TouchInput components. Buttons tagged Turn
	/// Button also get their box collider set back to a fixed size.
	/// </summary>
	void turnOffButtons()
	{
		for(int i = 0; i < buttonsToTurnOff.Length; i++)
		{
			buttonsToTurnOff[i].GetComponent<MenuButton>().isPressedDown = false;
			buttonsToTurnOff[i].GetComponent<TouchInput>().startTouchPos = new Vector2(0.0f,0.0f);
			buttonsToTurnOff[i].GetComponent<TouchInput>().startedMoving = false;
			if(buttonsToTurnOff[i].GetComponent<MenuButton>().myRenderer != null)
			{
		buttonsToTurnOff[i].GetComponent<MenuButton>().myRenderer.color = buttonsToTurnOff[i].GetComponent<MenuButton>().SpriteNormalColor;
			}
			if(buttonsToTurnOff[i].tag == "Turn Button")
			{
				buttonsToTurnOff[i].GetComponent<BoxCollider>().size = new Vector3(6.4f,4.8f,1);
			}
		}
	}
}
