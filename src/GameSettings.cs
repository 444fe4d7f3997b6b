/*
 * MonoBehaviour holding game mode, player count and shot count, defaulting to one player and three
 * shots.
 */
using System;
using UnityEngine;

[Serializable]
public class GameSettings : MonoBehaviour
{
	public int gameMode;
	public int numberOfPlayers;
	public int numberOfShots;
	
	public GameSettings(){
		numberOfPlayers = 1;
		numberOfShots = 3;
	}
	
	public virtual void Awake()
	{

	}
}
