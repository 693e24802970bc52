using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The session's roster of players, on the object tagged ServerCore. The server keeps it and hands
/// every other peer a copy; clients reach it over RPC, and the server answers each join with
/// GameManager.ServerAllowedJoin.
/// </summary>
public class PlayerDatabase : MonoBehaviour
{
	List<PlayerDataClass> players = new List<PlayerDataClass>();
	GameManager gManager;

	public void InitializeMeAsServer(GameManager gm)
	{
		gManager = gm;
		players.Clear();
	}

	public void TellServerIJoined(GameManager gm, string playerName, int team, int skin)
	{
		gManager = gm;
		if (Network.isServer)
		{
			AddPlayer(playerName, team, skin, Network.player);
		}
		else
		{
			networkView.RPC("AddPlayer", RPCMode.Server, playerName, team, skin, Network.player);
		}
	}

	[RPC]
	void AddPlayer(string playerName, int team, int skin, NetworkPlayer player)
	{
		PlayerDataClass data = new PlayerDataClass();
		data.playerName = playerName;
		data.playerTeam = team;
		data.networkPlayer = int.Parse(player.ToString());
		players.Add(data);
		SendRoster();

		if (player == Network.player)
		{
			gManager.ServerAllowedJoin(player);
		}
		else
		{
			networkView.RPC("AllowedJoin", RPCMode.Others, player);
		}
	}

	[RPC]
	void AllowedJoin(NetworkPlayer player)
	{
		gManager.ServerAllowedJoin(player);
	}

	[RPC]
	public void ChangeTeam(int player, int team)
	{
		foreach (PlayerDataClass data in players)
		{
			if (data.networkPlayer == player)
			{
				data.playerTeam = team;
			}
		}
		if (!Network.isServer)
		{
			networkView.RPC("ChangeTeam", RPCMode.Server, player, team);
		}
		else
		{
			SendRoster();
		}
	}

	void SendRoster()
	{
		foreach (PlayerDataClass data in players)
		{
			networkView.RPC("SetPlayer", RPCMode.Others, data.playerName, data.playerTeam, data.networkPlayer);
		}
	}

	/// <summary>
	/// A peer's copy of one player, as the server sends it.
	/// </summary>
	[RPC]
	void SetPlayer(string playerName, int team, int player)
	{
		PlayerDataClass data = players.Find(p => p.networkPlayer == player);
		if (data == null)
		{
			data = new PlayerDataClass();
			data.networkPlayer = player;
			players.Add(data);
		}
		data.playerName = playerName;
		data.playerTeam = team;
	}

	public List<PlayerDataClass> GetAll()
	{
		return players;
	}

	public void ResetAllKills()
	{
		foreach (PlayerDataClass data in players)
		{
			data.playerKills = 0;
			data.playerDead = 0;
		}
	}

	/// <summary>
	/// The team whose players have more kills in all; -1, no team, when the teams are level.
	/// </summary>
	public int GetVinnerTeam()
	{
		int red = 0;
		int blue = 0;
		foreach (PlayerDataClass data in players)
		{
			if (data.playerTeam == (int)Team.Red)
			{
				red += data.playerKills;
			}
			else if (data.playerTeam == (int)Team.Blue)
			{
				blue += data.playerKills;
			}
		}
		if (red == blue)
		{
			return -1;
		}
		return red > blue ? (int)Team.Red : (int)Team.Blue;
	}
}
