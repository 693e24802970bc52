using UnityEngine;

public enum Game
{
	SINGLEPLAYER,
	MULTIPLAYER
}

/// <summary>
/// Settings shared by every script for the running session.
/// </summary>
public static class Constants
{
	/// <summary>
	/// 0 none, 1 red, 2 blue, as in Team.
	/// </summary>
	public static int TEAM_PLAYER = 0;
	public static bool GLOBAL_CONNECTION = false;
	public static Game GAMESTATE = Game.SINGLEPLAYER;
	public static bool DEATHMACH = false;
	public static bool CAN_SHOOT = true;

	// Coin rewards.
	public static int REWARD_FOR_KILLS = 1;
	public static int REWARD_VICTORIOUS = 10;
	public static int REWARD_VICTORIOUS_TEAM = 5;
	public static int DAILY_PLAYER_PRIZE = 5;
}
