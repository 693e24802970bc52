using UnityEngine;

/// <summary>
/// One player of the session's roster; networkPlayer is the player's number.
/// </summary>
public class PlayerDataClass
{
	public string playerName;
	public int playerTeam;
	public int playerKills;
	public int playerDead;
	public int networkPlayer;
}
