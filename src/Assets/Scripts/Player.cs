/*
 * Controls the player sphere. FixedUpdate turns keyboard or touch flags into relative forces,
 * jumps, turning, sprint energy use and recovery, and bullets fired from a limited ammo count.
 * Touch mode skips reading keys and uses the public move, jump, turn and shoot flags as they are
 * set, for example by fire. Touching an ammo pickup adds 30 ammo, and touching a killer cube hides
 * the player, fires game over and stops input.
 */
using UnityEngine;

public class Player : MonoBehaviour {
		
	public float gravity = -2.0f;
	
	public float turnSpeed = 1.0f;
	public float walkSpeed = 5.0f;
	public float sprintSpeed = 10.0f;
	
	public int Ammo = 30;
	
	public int KubesKilled;
	
	int maxSprintEnergy;
	
	public int SprintEnergy = 1000;
	
	public float jumpPower;
	
	public Transform bullet;
	public Transform player;
		
	public float moveSpeed;
	
	bool fired;
	float jumpValue;
	bool sprintRecover;
	
	bool jumping;
	bool jumpPressed;
	
	public bool isDead;
	
	bool UpWall;
	bool DownWall;
	bool LeftWall;
	bool RightWall;
	
	public bool started;
	
	public bool isTouching;
	
	public bool turnLeft;
	public bool turnRight;
	
	public AudioClip jumpSound;
	
	public bool moveForward;
	public bool moveBackward;
	public bool moveLeft;
	public bool moveRight;
	public bool moveFrontRight;
	public bool moveFrontLeft;
	public bool moveBackLeft;
	public bool moveBackRight;
	public bool jump;
	public bool isSprinting;
	public bool isShooting;
	
	
	public float[] fromtWall;
	public float[] leftWall;
	public float[] rightWall;
	public float[] backWall;
	
	public float maxVelocity;
	
	
	
		
	// Use this for initialization
	void Start ()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
	
		// Both starting values are captured because a jump changes jumpValue and sprinting drains
		// SprintEnergy; later code restores them from these copies.
		jumpValue = jumpPower;
		maxSprintEnergy = SprintEnergy;
	}
	
	void GameOver()
	{
	}
	
	void GameStart()
	{
		GetComponent<MeshRenderer>().enabled = true;
		if (!isTouching)
		{
			Screen.lockCursor = true;
		}
		Ammo = 30;
		KubesKilled = 0;
		transform.position = new Vector3(0,1,0);
		SprintEnergy = maxSprintEnergy;
		isDead = false;
		started = true;
		maxSprintEnergy = SprintEnergy;
	}
	
	void Update()
	{
		// Jump presses are caught in Update, which sees every button-down, and are held in
		// jumpPressed until the next FixedUpdate consumes them.
		if(started && Input.GetButtonDown("Jump"))
		{
			jumpPressed = true;
		}
	}
	
	void FixedUpdate()
	{
		if(started)
		{
			if(!isTouching)
			{
				moveForward = Input.GetButton("forward");
				moveRight = Input.GetButton("Right");
				moveBackward = Input.GetButton("Backward");
				moveLeft = Input.GetButton("Left");

				jump = jumpPressed;
				jumpPressed = false;
				isSprinting = Input.GetButton("Sprint");
				isShooting = Input.GetButton("Fire1");
			}
			float posY;
			float posX;
			float posZ;
			

				posY = transform.position.y;
				posX = transform.position.x;
				posZ = transform.position.z;
				
				// Each held direction adds a force of moveSpeed along the player's local axes and,
				// while sprinting, spends one unit of energy per physics step; the diagonal flags
				// push on two axes.
				if (moveForward)
				{
					rigidbody.AddRelativeForce(new Vector3(0.0f,0.0f,moveSpeed));
					if (isSprinting)
					{
						SprintEnergy--;
					}
				}
				if (moveRight)
				{
					rigidbody.AddRelativeForce(new Vector3(moveSpeed,0.0f,0.0f));
					if (isSprinting)
					{
						SprintEnergy--;
					}
				}
				if (moveBackward)
				{
					rigidbody.AddRelativeForce(new Vector3(0.0f,0.0f,-moveSpeed));
					if (isSprinting)
					{
						SprintEnergy--;
					}
				}
				if (moveLeft)
				{
					rigidbody.AddRelativeForce(new Vector3(-moveSpeed,0.0f,0.0f));
					if (isSprinting)
					{
						SprintEnergy--;
					}
				}
				if (moveBackLeft)
				{
					rigidbody.AddRelativeForce(new Vector3(-moveSpeed,0.0f,-moveSpeed));
					if (isSprinting)
					{
						SprintEnergy--;
					}
				}
				if (moveBackRight)
				{
					rigidbody.AddRelativeForce(new Vector3(moveSpeed,0.0f,-moveSpeed));
					if (isSprinting)
					{
						SprintEnergy--;
					}
				}
				if (moveFrontRight)
				{
					rigidbody.AddRelativeForce(new Vector3(moveSpeed,0.0f,moveSpeed));
					if (isSprinting)
					{
						SprintEnergy--;
					}
				}
				if (moveFrontLeft)
				{
					rigidbody.AddRelativeForce(new Vector3(-moveSpeed,0.0f,moveSpeed));
					if (isSprinting)
					{
						SprintEnergy--;
					}
				}
				if (!moveForward && !moveBackward && !moveLeft && !moveRight)
				{
					rigidbody.AddRelativeForce(new Vector3(0.0f,0.0f,0.0f));
				}
				if ((jump && !jumping)  && !started)
				{
					jump = false;
					return;
				}
				if ((jump && !jumping) && started)
				{
					jumping = true;
					AudioSource.PlayClipAtPoint(jumpSound, transform.position);
					transform.Translate(new Vector3(0,jumpValue,0) * Time.deltaTime);
				}
				if ((Input.GetAxis("Mouse X") < 0 && !isTouching) || turnLeft)
				{
					transform.Rotate(Vector3.up, -200.0f * Time.deltaTime);
				}
				if ((Input.GetAxis("Mouse X") > 0 && !isTouching) || turnRight)
				{
					transform.Rotate(Vector3.up, 200.0f * Time.deltaTime);
				}
			
			
			if(jumping)
			{
				// jumpValue falls by gravity every step, so the rise slows and turns into a fall;
				// with gravity -2 and a jumpPower of 20, it is 18 on the first step and reaches 0
				// on the tenth. Landing is detected from the height read before this step's move.
				jumpValue += gravity;
				
				transform.Translate(new Vector3(0,jumpValue,0) * Time.deltaTime);
				
				if(posY < 1f)
				{
						jumping = false;
						posY = 1f;
						transform.position = new Vector3(posX,posY,posZ);
						jumpValue = jumpPower;
				}
				}
			// These checks run in order, and the walking rule below wins whenever energy is 0 or
			// less, so an exhausted sprint moves at walkSpeed.
			if (isSprinting && started && SprintEnergy > 0)
			{
				moveSpeed = sprintSpeed;
			}
				if (isSprinting && started && SprintEnergy <= 0)
			{
				moveSpeed = sprintSpeed;
				SprintEnergy = 0;
			}
			if ((!isSprinting && started) || SprintEnergy <= 0)
			{
				moveSpeed = walkSpeed;
			}
			// Recovery starts only once: after one second, UpdateSprintEnergy adds one unit every
			// 0.2 seconds.
			if(!isSprinting && started && SprintEnergy < maxSprintEnergy && !sprintRecover)
			{
				sprintRecover = true;
				InvokeRepeating("UpdateSprintEnergy", 1f, 0.2f);
			}
			if(!isSprinting && started && SprintEnergy >= maxSprintEnergy && sprintRecover)
			{
				sprintRecover = false;
				CancelInvoke();
				SprintEnergy = 1000;
			}
			
		
			// fired is set and cleared within the same step, so holding Fire1 fires a bullet every
			// physics step while ammo lasts; in touch mode, each call to fire yields one bullet
			// because isShooting is cleared after firing.
			if(isShooting  && !fired && Ammo > 0)
			{
				fired = true;
				Ammo--;
				Instantiate(bullet, new Vector3(posX, posY, posZ), transform.localRotation);
				audio.Play();
			}
			if (isShooting && fired)
			{
				isShooting = false;
			}
			if (!isShooting && fired)
			{
				fired = false;
			}
		}
	}
	
	void OnGUI()
	{
		GUI.skin.label.fontSize = 50;
		
		if(started)
		{
			GUI.Label(new Rect(0, 0, 200, 200), "Ammo: " + Ammo.ToString(), "Label");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The pickup is matched by exact name and moved to height -20 instead of being destroyed,
		// so its own position cycle brings it back later.
		if(other.name == "AmmoPowerUp")
		{
			other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x, -20f, other.gameObject.transform.position.z);
			
			AudioSource.PlayClipAtPoint(other.GetComponent<AmmoPowerUp>().grabSound, transform.position);
			
			Ammo += 30;
		}
		if(other.name == "Killer Kube(Clone)")
		{
			isDead = true;
			GetComponent<MeshRenderer>().enabled = false;
			GameEventManager.TriggerGameOver();
			started = false;
		}
		
	}
	
	/// <summary>
	/// Runs repeatedly once FixedUpdate starts recovery, and stops all repeating invokes on this
	/// component when energy reaches the stored maximum.
	/// </summary>
	void UpdateSprintEnergy()
	{
		if (SprintEnergy < maxSprintEnergy)
		{
			SprintEnergy++;
		}
		if (SprintEnergy >= maxSprintEnergy)
		{
			SprintEnergy = maxSprintEnergy;
			CancelInvoke();
		}
	}
	
	public void fire()
	{
		isShooting = true;
	}
}
