/*
 * Drives one killer cube. Once started, it drops at CubeFall units per second until it reaches
 * height 1, then slides at CubeSpeedX and CubeSpeedZ and reverses an axis whenever it passes the
 * arena bounds. Being marked dead, by a bullet or by game over, makes it destroy itself on its
 * next update while started.
 */
using UnityEngine;

public class KillerKubeScript : MonoBehaviour {
	
	
	 public float CubeSpeedX;
	public float CubeSpeedZ;
	public int CubeRotation;
	public float CubeFall;
	public bool started;
	
	float posX;
	float posY;
	float posZ;
	
	
	bool falling = true;
	
	public AudioClip DieSound;
	public bool isDead;
	
	public KubeGeneratorScript kubeGeneratorScript;
	
	// Use this for initialization
	void Start () {
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += gameOver;
	}
	
	void GameStart()
	{
		// A cube that was killed, or marked dead by an earlier game over, ignores later start
		// events.
		if(!isDead)
		{
			started = true;
		}
	}
	
	void gameOver()
	{
		isDead = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if (started)
		{
			if (!falling)
			{
				posX = transform.position.x;
				posZ = transform.position.z;
			
				transform.Translate( new Vector3 (CubeSpeedX,0,CubeSpeedZ) * Time.deltaTime);
		
				// Bounds are tested on the position from before this frame's move; for example,
				// passing x 30 flips the x speed and snaps x back to 29, with y kept at 1.
				if(posX > 30f)
				{
					CubeSpeedX *= -1;
					posX = 29f;
					transform.position = new Vector3(posX,1f,posZ);
				}
				if(posX < -56f)
				{
					CubeSpeedX *= -1;
					posX = -55f;
					transform.position = new Vector3(posX,1f,posZ);
				}
				if(posZ > 45f)
				{
					CubeSpeedZ *= -1;
					posZ = 44f;
					transform.position = new Vector3(posX,1f,posZ);
				}
				if(posZ < -56f)
				{
					CubeSpeedZ *= -1;
					posZ = -56f;
					transform.position = new Vector3(posX,1f,posZ);
				}
				
			}
			if (falling)
			{
				posY = transform.position.y;
			
				if(transform.position.y > 1f)
				{
					transform.Translate( new Vector3 (0,-CubeFall,0) * Time.deltaTime);
				}
			
				if(transform.position.y <= 1f)
				{
					falling = false;
				}
			}
			if(isDead)
			{
				Killself ();
			}
		}
	}
	
	
	void OnTriggerEnter(Collider Bullet)
	{
		if(Bullet.name == "Bullet Sphere")
		{
			audio.PlayOneShot(DieSound);
			Debug.Log("collision has happened");
		}
	}
	
	void Killself()
	{
		Destroy(transform.gameObject);
	}
}
