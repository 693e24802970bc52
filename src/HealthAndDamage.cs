using UnityEngine;

/// <summary>
/// The multiplayer player's health holder: its team, its GameManager and the bar that shows its health.
/// </summary>
public class HealthAndDamage : MonoBehaviour
{
	int team;
	private GameManager gameManager;
	private dfProgressBar progressBar;

	public GameManager GameManager
	{
		get { return gameManager; }
		set { gameManager = value; }
	}

	public dfProgressBar ProgressBar
	{
		get { return progressBar; }
		set { progressBar = value; }
	}

	public void SetTeam(int team)
	{
		this.team = team;
	}
}
