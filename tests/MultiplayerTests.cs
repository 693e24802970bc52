/*
 * Plays rooms end to end against the master server and network RPCs: global and password-protected
 * local rooms, choosing a team by dragging the player label, the server's roster and winner logic,
 * the timed match end and restart, chat and remote players' weapon RPCs. Incoming RPCs are
 * injected with the "rpc" command or Network.Receive, and outgoing ones are checked through the
 * log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests : GameTest
{
	/// <summary>
	/// Enters the game, opens the Global tab, waits 2.6 seconds for the room list, types the name
	/// and creates a room, which makes this peer the server.
	/// </summary>
	GameManager CreateRoom(string name)
	{
		GameManager gm = EnterGame();
		Run("click \"tabla 1 Global\"", "wait 2.6", "type playerNameTextF " + name, "click create");
		return gm;
	}

	/// <summary>Joins Bob's room as a client under that name; the server hands on its roster and lets the client in.</summary>
	GameManager JoinRoom(string name)
	{
		MasterServer.RegisterHost("BlockShooter3d", "Bob's room", "shooter 3d");
		GameManager gm = EnterGame();
		Run("click \"tabla 1 Global\"", "wait 2.6", "type playerNameTextF " + name, "click \"Bob's room\"");
		Assert.True(Logged("RPC AddPlayer(" + name + ", 0, 0, 1) sent to Server"));
		// Plays the server's answer: the roster puts Bob on team 1 and the joining name on team 0,
		// then AllowedJoin admits the client.
		Run("rpc ServerCore SetPlayer Bob 1 0", "rpc ServerCore SetPlayer " + name + " 0 1", "rpc ServerCore AllowedJoin 1");
		return gm;
	}

	[Fact]
	public void CreatingARoomMakesThisPeerTheServerOfAListedRoom()
	{
		CreateRoom("Ana");
		Assert.True(Network.isServer);
		Assert.Equal(Game.MULTIPLAYER, Constants.GAMESTATE);
		Assert.Equal("Ana", PlayerPrefs.GetString("playerName"));
		MasterServer.RequestHostList("BlockShooter3d");
		// The room is listed under the player's name plus "'s room", and nothing is drawn by GUI
		// once it exists.
		Assert.Equal("Ana's room", MasterServer.PollHostList().Single().gameName);
		Assert.Empty(GUI.Drawn);
	}

	[Fact]
	public void TheGlobalListOffersTheRoomsThereAre()
	{
		MasterServer.RegisterHost("BlockShooter3d", "Bob's room", "shooter 3d");
		EnterGame();
		Run("click \"tabla 1 Global\"", "wait 2.6");
		Assert.Contains("button \"Bob's room\"", GUI.Drawn);
		Run("click \"Bob's room\"");
		Assert.True(Network.isClient);
		Assert.True(Logged("RPC AddPlayer"));
	}

	[Fact]
	public void ALocalRoomNeedsAPasswordAndIsOfferedForCreation()
	{
		EnterGame();
		Run("click \"tabla 1 Local\"", "click \"find room\"");
		Assert.Contains("label \"you must enter password\"", GUI.Drawn);
		// With a password typed, the search offers create; after a reload of level 1 the same
		// search finds the room instead of offering create.
		Run("type passwordTextF secret", "click \"find room\"", "wait 2.6");
		Assert.Contains("button \"create\"", GUI.Drawn);
		Run("click create");
		Assert.True(Network.isServer);
		Assert.Equal("secret", PlayerPrefs.GetString("localRoomPassword"));

		Run("level 1", "click \"tabla 1 Local\"", "click \"find room\"", "wait 2.6");
		Assert.Contains("button \"imeIgraca's room\"", GUI.Drawn);
		Assert.DoesNotContain("button \"create\"", GUI.Drawn);
	}

	[Fact]
	public void DraggingThePlayerToTheRedTeamLetsHimJoin()
	{
		GameManager gm = CreateRoom("Ana");
		Assert.True(gm.pnlTeam.GetComponent<dfPanel>().IsVisible);
		Assert.Single(gm.spnlNeutralTeam.Controls);
		// Joining while still neutral is refused with a warning and the team panel stays.
		Run("click btnJoinGame");
		Assert.Equal("You need to choose Team!", gm.lblWarningText.Text);
		Assert.True(gm.pnlTeam.GetComponent<dfPanel>().IsVisible);

		Assert.Equal("Ana", Find<dfLabel>("PlayerLabel(Clone)/lblPlayerName").Text);

		// Dropping the label on the red panel sets team 1 locally and in the server's database,
		// and tells the other peers through SetPlayer.
		Run("drag \"PlayerLabel(Clone)\" spnlRedTeam");
		Assert.Equal(1, Constants.TEAM_PLAYER);
		Assert.Equal(1, Find<PlayerDatabase>("ServerCore").GetAll().Single().playerTeam);
		Assert.True(Logged("RPC SetPlayer(Ana, 1, 0) sent to Others"));
		Run("click btnJoinGame");
		Assert.False(gm.pnlTeam.GetComponent<dfPanel>().IsVisible);
		Assert.True(gm.hud.GetComponent<dfPanel>().IsVisible);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.NotNull(Player.GetComponent<AnimationController>().weaponPosFPS.transform.FindChild("Sword"));
		Run("click btnShoot");
	}

	[Fact]
	public void AJoiningClientSeesTheRosterAndDropsOnTheBlueOrNeutralPanel()
	{
		GameManager gm = JoinRoom("Cleo");
		Assert.True(gm.pnlTeam.GetComponent<dfPanel>().IsVisible);
		Assert.Equal("Bob", Find<dfLabel>("spnlRedTeam/PlayerLabel(Clone)/lblPlayerName").Text);
		Assert.Equal("Cleo", Find<dfLabel>("spnlNeutralTeam/PlayerLabel(Clone)/lblPlayerName").Text);
		// The join button is not a team panel, so after a roster refresh red still holds only Bob.
		Run("drag spnlNeutralTeam/PlayerLabel(Clone) btnJoinGame");
		gm.SetTeamMembers();
		Assert.Single(gm.spnlRedTeam.Controls);

		Run("drag spnlNeutralTeam/PlayerLabel(Clone) spnlBlueTeam");
		// Blue is team 2; the client reports the move as ChangeTeam(1, 2), the second roster entry
		// and its new team, and neutral puts it back to 0.
		Assert.Equal(2, Constants.TEAM_PLAYER);
		Assert.True(Logged("RPC ChangeTeam(1, 2) sent to Server"));
		Run("drag spnlBlueTeam/PlayerLabel(Clone) spnlNeutralTeam");
		Assert.Equal(0, Constants.TEAM_PLAYER);
		Assert.Equal(new[] { 1, 0 }, Find<PlayerDatabase>("ServerCore").GetAll().Select(p => p.playerTeam));
	}

	[Fact]
	public void TheServerAnswersJoinsAndNamesTheTeamWithMoreKills()
	{
		GameManager gm = EnterGame();
		PlayerDatabase database = Find<PlayerDatabase>("ServerCore");
		Run("click \"tabla 1 Global\"", "wait 2.6", "click create");
		Network.Receive(database.gameObject, "AddPlayer", new[] { "Bob", "2", "0", "1" });
		Assert.True(Logged("RPC AllowedJoin(1) sent to Others"));
		var players = database.GetAll();
		Assert.Equal(2, players.Count);
		// GetVinnerTeam gives -1 while kills don't decide it. With the first player moved to team
		// 1 and Bob on 2, 3 kills for Bob make team 2 win, 4 for the first player make team 1 win,
		// and ResetAllKills returns -1.
		Assert.Equal(-1, database.GetVinnerTeam());
		database.ChangeTeam(0, 1);
		players[1].playerKills = 3;
		Assert.Equal(2, database.GetVinnerTeam());
		players[0].playerKills = 4;
		Assert.Equal(1, database.GetVinnerTeam());
		database.ResetAllKills();
		Assert.Equal(-1, database.GetVinnerTeam());
	}

	[Fact]
	public void TheMatchEndsAfterFifteenMinutesPaysTheWinnersAndRestarts()
	{
		GameManager gm = CreateRoom("Ana");
		Run("drag \"PlayerLabel(Clone)\" spnlRedTeam", "click btnJoinGame");
		Find<PlayerDatabase>("ServerCore").GetAll()[0].playerKills = 2;
		GunDefinition sword = GunDefinition.FindByName("Sword");
		// A match lasts 900 seconds: at 899 the death-match panel is still inactive, by 900.5 it
		// shows, and the red team with 2 kills earns REWARD_VICTORIOUS_TEAM.
		Run("wait 899");
		Assert.False(gm.pnlDeathMatch.activeSelf);
		Run("wait 1.5");
		Assert.True(gm.pnlDeathMatch.GetComponent<dfPanel>().IsVisible);
		Assert.True(gm.bntRestartDMGame.IsVisible);
		Assert.Single(gm.spnlScoreRed.Controls);
		Assert.Equal(Constants.REWARD_VICTORIOUS_TEAM, Find<Shop>("Shop").Coins);
		Assert.True(Logged("RPC StopGameOverNetwork() sent to Others"));

		// Lowering Sword damage first shows that restart resets it to 10, along with all kills.
		sword.Damage = 1;
		Run("click bntRestartDMGame");
		Assert.False(gm.pnlDeathMatch.GetComponent<dfPanel>().IsVisible);
		Assert.Equal(10, sword.Damage);
		Assert.Equal(0, Find<PlayerDatabase>("ServerCore").GetAll()[0].playerKills);
	}

	[Fact]
	public void AClientFollowsTheServersEndAndRestartAndLeaves()
	{
		GameManager gm = JoinRoom("Cleo");
		GunDefinition.FindByName("AK47").BulletsNow = 0;
		// The restart RPC hides the end panel on a client and refills AK47 from 0 to 30 bullets.
		Run("rpc GameManager RestartDMGameOverNetwork");
		Assert.False(gm.pnlDeathMatch.GetComponent<dfPanel>().IsVisible);
		Assert.Equal(30, GunDefinition.FindByName("AK47").BulletsNow);

		gm.JoinDMGame();
		Assert.Equal("Player(Clone)", Player.name);
		Assert.False(Player.GetComponent<RadarMarker>().enabled);
		Assert.Same(gm, Player.GetComponent<HealthAndDamage>().GameManager);

		// On the stop RPC a client sees both score panels but no restart button, and earns no
		// coins.
		Run("rpc GameManager StopGameOverNetwork");
		Assert.True(gm.pnlDeathMatch.GetComponent<dfPanel>().IsVisible);
		Assert.False(gm.bntRestartDMGame.IsVisible);
		Assert.Single(gm.spnlScoreRed.Controls);
		Assert.Single(gm.spnlScoreBlue.Controls);
		Assert.Equal(0, Find<Shop>("Shop").Coins);
		// Back loads level 0 after 130 seconds; entering again builds a new GameManager, and only
		// one exists.
		Run("click btnBack", "wait 130");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotSame(gm, EnterGame());
		Assert.Single(Object.FindObjectsOfType(typeof(GameManager)));
	}

	[Fact]
	public void ChatLinesGoToTheMessageBoxAndToTheOthers()
	{
		GameManager gm = CreateRoom("Ana");
		Run("click btnMenu", "click btnChatShow", "click btnOptionsBack");
		Run("type chatTextF hello all", "click send");
		// The sender's own line is added to MessageBox with markup and sent on; a received line is
		// added as it came, followed by <br>.
		Assert.EndsWith(":</span></b> hello all<br>", gm.MessageBox);
		Assert.True(Logged("RPC SendMessageToOthers("));
		Run("rpc GameManager SendMessageToOthers \"Bob: hi\"");
		Assert.EndsWith("hello all<br>Bob: hi<br>", gm.MessageBox);
	}

	[Fact]
	public void RemotePlayersRpcsChangeTheirWeaponShotsAndExplosions()
	{
		GameManager gm = EnterGame();
		string id = Player.networkView.viewID.ToString();
		// YourWeaponIs acts only on the player whose view ID matches: 0 changes nothing, while the
		// player's own ID swaps in AK47 and its sound.
		Run("rpc \"PlayerMaze(Clone)\" YourWeaponIs 0 Glock");
		Assert.Null(Engine.FindAny("weaponPos/Glock"));
		Run("rpc \"PlayerMaze(Clone)\" YourWeaponIs " + id + " AK47");
		Assert.NotNull(Engine.FindAny("weaponPos/AK47"));
		Assert.Equal("AK47", Player.GetComponent<WeaponAudio>().lastWeaponSound);
		Run("rpc \"PlayerMaze(Clone)\" ChangeWeaponOnRoomLevel Glock 2");
		Assert.NotNull(Engine.FindAny("weaponPos/Glock"));
		Assert.Equal("Glock", Player.GetComponent<WeaponAudio>().lastWeaponSound);
		Run("rpc \"PlayerMaze(Clone)\" NetworkShoot");
		Assert.True(Player.audio.isPlaying);
		// The hit spawns the explosion at 1, 2, 3 and, for a Flashbang, flashes the screen.
		Run("rpc \"PlayerMaze(Clone)\" ReceiveExplosionHit Bob Flashbang 1 2 3");
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("eksplozija(Clone)").transform.position);
		Assert.True(Find<dfPanel>("pnlFlash").Opacity > 0.9f);
		Run("rpc \"PlayerMaze(Clone)\" AskForMyWeapon " + id);
		Assert.True(Logged("RPC YourWeaponIs(" + id + ", Glock) sent to Others"));
	}
}
