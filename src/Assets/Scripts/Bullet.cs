/*
 * Moves a fired bullet forward along its own z axis each frame and destroys it after bulletLife
 * frames. When it touches a spawned killer cube, it moves that cube below ground and marks it
 * dead, adds to the player's kill count, plays sounds and destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public Transform bulletSelf;
	public float bulletSpeed = 30.0f;
	public int bulletLife = 1000;

	public GameObject SoundManager;

	KillerKubeScript KubeKomponent;
	public Player PlayerComponent;
	GameObject PlayerSphere;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate( new Vector3 (0,0,bulletSpeed) * Time.deltaTime);
		
		bulletLife--;
		
		if (bulletLife <= 0)
		{
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider KubeObj)
	{
		// Matches on the exact name of an instantiated prefab copy, so only spawned cubes count as
		// hits.
		if (KubeObj.name == "Killer Kube(Clone)")
		{
			KubeObj.audio.Play();
			
			KubeObj.transform.position = new Vector3(0f,-20f,0f);
			KubeKomponent = KubeObj.GetComponent<KillerKubeScript>();
			KubeKomponent.isDead = true;
			
			PlayerSphere = GameObject.FindGameObjectWithTag("Player");
			PlayerComponent = PlayerSphere.GetComponent<Player>();
			PlayerComponent.KubesKilled++;
			
			GameObject dieSound = GameObject.Find("DieSound");
			dieSound.audio.Play();
			
			Destroy(gameObject);
			Debug.Log("collision has happened");
			
		}
	}
}
