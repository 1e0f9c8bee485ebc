/*
 * Spawns killer cubes from the KubeObj prefab using parallel tables of start positions and speeds.
 * On load it places startingKubes cubes. Once a game starts, it spawns CubesToGenerate more every
 * CubeGenTime frames, and each time the player's kills pass CubesToKill, the batch grows by one
 * and the threshold rises by CubesToAdd. Game over stops the timer and restores the batch size.
 */
using UnityEngine;

public class KubeGeneratorScript : MonoBehaviour {
	
	public GameObject[] Kubes;
	
	KillerKubeScript kubeComponent;
	
	public Player playerComponent;
	
	public GameObject KubeObj;
	
	public int LevelIndex;
	
	public int startingKubes;
	
	int startCubesToGenerate;
	int StartCubesToKill;
	
	public int maxKubes;
	
	public GameObject spawner;
		
	int timer;
	
	public int CubeGenTime;
	
	bool started;
	
	public int CubesToGenerate = 5;
	public int CubesToKill = 30;
	
	public int CubesToAdd = 30;
		
	bool timerOn;
	
	public  float[] Level1X = new float[] {-10.0f,0f,20f,10f,-30f,-20.0f,30f,-10f,10f,0f}; 
	public  float[] Level1Z = new float[] {10.0f,-10.0f,30f,0f,-30f,-20.0f,30f,-10.0f,10.0f,0.0f};
	
	public  float[] Level1SpeedX = new float[] {-10f,10f,-10f,10f,10f,-10f,10f,10f,-10f,10f}; 
	public  float[] Level1SpeedZ = new float[] {10f,-10f,10f,-10f,-10f,10f,-10f,-10.0f,10f,-10f};
		
	// Use this for initialization
	void Start () {
		
		LevelIndex = startingKubes;
		
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		
		// The inspector values are kept so that GameStart and GameOver can restore the threshold
		// and the batch size.
		StartCubesToKill = CubesToKill;
		startCubesToGenerate = CubesToGenerate;
		
		
		for(int i=0; i<startingKubes;i++)
		{
			
			Kubes[i] = (GameObject)Instantiate(KubeObj, new Vector3(Level1X[i], 10f, Level1Z[i]), transform.localRotation);
			kubeComponent = Kubes[i].GetComponent<KillerKubeScript>();
			kubeComponent.CubeSpeedX = Level1SpeedX[i];
			kubeComponent.CubeSpeedZ = Level1SpeedZ[i];
			
			if (i == 49)
			{
				i = 0;
				Debug.Log("Kubes Looped");
			}
		}
	}
	void Update()
	{
		// With the defaults, reaching 31 kills makes batches of 6 and moves the threshold to 60.
		if(playerComponent.KubesKilled > CubesToKill)
		{
			CubesToGenerate++;
			CubesToKill += CubesToAdd;
		}
		
		
		if(timerOn)
		{
			timer++;
		}
		if(timer == CubeGenTime)
		{
			MakeCubes();
			timer = 0;
		}
	}
	
	void GameStart()
	{
		if(StartCubesToKill != 0)
		{
			CubesToKill = StartCubesToKill;
		}
	
		started = true;
		timerOn = true;
	}
	
	void GameOver()
	{
		timerOn = false;
		// Starting the count 20 frames short of CubeGenTime makes the first batch of the next game
		// arrive 20 frames after it starts.
		timer = CubeGenTime - 20;
		CubesToGenerate = startCubesToGenerate;
	}
	
	void MakeCubes()
	{
		// Spawns table entries from startingKubes onward, then advances startingKubes so the next
		// batch continues where this one stopped.
		int FinalAmount = startingKubes + CubesToGenerate;
		for(int i= startingKubes; i < FinalAmount; i++)
		{
			
			Kubes[i] = (GameObject)Instantiate(KubeObj, new Vector3(Level1X[i], 10f, Level1Z[i]), transform.localRotation);
			kubeComponent = Kubes[i].GetComponent<KillerKubeScript>();
			kubeComponent.CubeSpeedX = Level1SpeedX[i];
			kubeComponent.CubeSpeedZ = Level1SpeedZ[i];
			kubeComponent.started = true;
			
			if (i == 49)
			{
				startingKubes = 0;
				int amountLast = i;
				i = 0;
				FinalAmount -= amountLast;
				Debug.Log("Kubes Looped");
			}
		}
		startingKubes += CubesToGenerate;
	}
	
	
	
	void KillCubes()
	{
		for (int i = 0; i < 50; i++)
		{
			DestroyImmediate(Kubes[i]);
		}
	}
}
