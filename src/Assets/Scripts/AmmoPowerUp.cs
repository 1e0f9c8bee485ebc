/*
 * Cycles an ammo pickup through fixed ground positions: it is placed at the first entry on load,
 * then, while a game runs, moved to the next entry every TimeToMove frames, wrapping back to the
 * start. Game over parks it below the ground.
 */
using UnityEngine;

public class AmmoPowerUp : MonoBehaviour {

	public int TimeToMove;
	public int MoveTime;

	public int moveIndex;
	
	public bool started;

	/// <summary>
	/// LevelX and LevelZ are read in pairs by moveIndex, and only LevelX's length controls the
	/// wrap, so both arrays need the same length.
	/// </summary>
	public float[] LevelX = new float[] {20f,-20f,30f,-40f,0f,30f,-10f,10f,-20f, 20f};
	public float[] LevelZ = new float[] {40f,-10f,-30f,20f,0f,-40f,30f,-20f,20f, -40f};
		
	public AudioClip grabSound;
	// Use this for initialization
	void Start () {
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
	
		transform.position = new Vector3(LevelX[moveIndex],1f,LevelZ[moveIndex]);
		
		moveIndex++;
		
		
	}
	
	void GameStart()
	{
		started = true;
	}
	
	void GameOver()
	{
		started = false;
		transform.position = new Vector3(0f,-20f,0f);
	}
	// Update is called once per frame
	void Update () 
	{
		if(started)
		{
			MoveTime++;
		}
		
		if(MoveTime == TimeToMove)
		{
			ChangePos();
			MoveTime = 0;
		}
	}
	
	void ChangePos()
	{
		transform.position = new Vector3(LevelX[moveIndex],1f,LevelZ[moveIndex]);
		
		moveIndex++;
		
		int length = LevelX.GetLength (0);
		Debug.Log(length);
		
		
		if(moveIndex == length)
		{
			moveIndex = 0;
		}
	}
}
