/*
 * Static hub for game start and game over; each Trigger method invokes the current subscribers and
 * does nothing when there are none.
 */
using UnityEngine;

public static class GameEventManager
{
    public delegate void GameEvent();
	public static event GameEvent GameOver;
	public static event GameEvent GameStart;
	
	
	public static void TriggerGameStart()
	{
		if (null != GameStart)
		{
			GameStart();
		}
	}
	
	public static void TriggerGameOver()
	{
		if (null != GameOver)
		{
			GameOver();
		}
	}
}
