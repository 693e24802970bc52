/*
 * Runs the lobby as an immediate-mode state machine. The main state picks global or local play,
 * rooms lists hosts registered under multiplayerWorldID, and mainLocal lists hosts registered
 * under the typed password. A host-list request is read 2.5 seconds later by an Invoke'd callback
 * that sets roomDelayPassed, and that flag gates drawing. Joining calls Network.Connect, and
 * creating starts a server, registers it and hands setup to the GameManager on this object. Both
 * switch to the game state, in which OnGUI draws nothing.
 */
using UnityEngine;
using System.Collections;

public class GUIMain : MonoBehaviour
{
	enum GameState { main, rooms, game, mainLocal }
	
	GameState gameState;

	string playerName = "imeIgraca";
	
	int tableNumber = 1;
	
	object worldIDObject;
	ArrayList roomsOnThatWorld;
	
	/// <summary>
	/// The placeholder doubles as the "nothing typed" marker that the find-room check compares
	/// against.
	/// </summary>
	string localRoomPassword = "enter password";
	ArrayList roomsOnPasswordWorld;
	string multiplayerWorldID = "BlockShooter3d"; // called multiplayerWorldID to differentiate it from singleplayer's worldID
	
	int buttonWidth = 100;
	int buttonHeight = 50;
	
	string lblEnterPassword = "enter password tofind team mate's";
	
	bool drawPlayerNameTextField;

	bool roomDelayPassed;

	// Use this for initialization
	void Start()
	{
		// PlayerPrefs returns an empty string for a missing key, so the placeholder stays until a
		// password has been saved.
		if(PlayerPrefs.GetString ("localRoomPassword") != string.Empty){
			localRoomPassword = PlayerPrefs.GetString ("localRoomPassword");
		}
		// Button width is a third of the screen and height a fifth of that, so a 1200-pixel-wide
		// screen gives 400 by 80.
		buttonWidth = Screen.width / 3;
		buttonHeight = buttonWidth / 5;

		gameState = GameState.main;
	}
	
	void Update()
	{
		
		
	}
	
	void OnGUI()
	{
		
		switch(gameState)
		{
			
		case GameState.main:
			if(GUI.Button(new Rect(Screen.width / 3, 30, buttonWidth, buttonHeight), "tabla 1 Global"))
			{
				// The flag is reset before the request so the rooms screen stays blank until the
				// new poll result arrives.
				roomDelayPassed = false;
				tableNumber = 1;
				Constants.GLOBAL_CONNECTION = true;
				GetActiveRooms();
				gameState = GameState.rooms;
			}
			if(GUI.Button(new Rect(Screen.width / 3, 30 + 30 + buttonHeight, buttonWidth, buttonHeight), "tabla 1 Local"))
			{
				roomDelayPassed = false;
				tableNumber = 1;
				Constants.GLOBAL_CONNECTION = false;
				gameState = GameState.mainLocal;
			}
			
			break;
		
		case GameState.rooms:
			// Until AutoUpdateList runs, this state draws nothing, including the name field and
			// the create button.
			if(roomDelayPassed)
			{
				if(roomsOnThatWorld != null)
				{
					int counter = 0;
					foreach( HostData aRoom in roomsOnThatWorld)
					{	
						counter++;
						// counter is incremented first, so the first room sits one button height
						// below the top margin of 30.
						if(GUI.Button(new Rect(Screen.width / 3, 30 + (buttonHeight * counter), buttonWidth, buttonHeight), aRoom.gameName.ToString()))
						{
							Constants.GAMESTATE = Game.MULTIPLAYER;
							gameState = GameState.game;
							// Builds a "[ip:port ...]" string used only for the debug log.
							string ipKonekcije = "[";
							foreach(string ip in aRoom.ip)
							{
								ipKonekcije += ip + ":" + aRoom.port + " ";
							}
							ipKonekcije += "]";
							Debug.Log(ipKonekcije);
							
							// Save player name
							PlayerPrefs.SetString("playerName", playerName);
							
							Network.Connect(aRoom);
						}
					}
				}

				GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
				GUI.skin.textField.name = "playerNameTextF";
				// The field keeps the player name to at most 40 characters.
				playerName = GUI.TextField(new Rect(Screen.width - 150, 30 + 30 + buttonHeight, 150, buttonHeight), playerName, 40);
				
				if(GUI.Button(new Rect(Screen.width * 2 / 3, 30, buttonWidth, buttonHeight), "create"))
				{
					// Save player name
					PlayerPrefs.SetString("playerName", playerName);
	
					// The host is registered under the current multiplayerWorldID, so the change
					// to "tabla1" below affects only later requests.
					CreateMultiplayerWorld();
					roomsOnThatWorld.Clear();
					multiplayerWorldID = "tabla1";
				}
			}
			break;

			
		case GameState.mainLocal:
			GUI.Label(new Rect(Screen.width / 3, 30, buttonWidth, buttonHeight), "local main page");
			GUI.Label(new Rect(Screen.width / 6, 50, buttonWidth, buttonHeight), lblEnterPassword);
			GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
			GUI.skin.textField.name = "passwordTextF";
			localRoomPassword = GUI.TextField(new Rect(Screen.width / 6, 50+ 15, 150, buttonHeight), localRoomPassword);
			if(GUI.Button(new Rect(Screen.width / 6 + buttonWidth, 50, buttonWidth, buttonHeight), "find room"))
			{
				// An untouched field still holds the placeholder, so the search is refused and the
				// prompt changes instead.
				if(localRoomPassword != "enter password")
				{
					GetActiveRoomsLocal();
				}else
				{
					lblEnterPassword = "you must enter password";
				}
			}
			if(roomDelayPassed)
			{
				// Polls the master server every frame, and offers create only when no host exists
				// under this password.
				if(MasterServer.PollHostList().Length != 0)
				{
					HostData[] availableData = MasterServer.PollHostList();
					int counter = 0;
					foreach(HostData theHost in availableData)
					{
						counter++;
						if(GUI.Button(new Rect(Screen.width / 3, 30 + buttonHeight * counter, buttonWidth, buttonHeight), theHost.gameName.ToString()))
						{
							Constants.GAMESTATE = Game.MULTIPLAYER;
							gameState = GameState.game;
							
							// Save room password
							PlayerPrefs.SetString("localRoomPassword", localRoomPassword);
							
							Network.Connect(theHost);
						}
					}
				}else
				{
					if(GUI.Button(new Rect(Screen.width * 2 / 3, 30, buttonWidth, buttonHeight), "create"))
					{
						// Save room password
						PlayerPrefs.SetString("localRoomPassword", localRoomPassword);
						
						CreatePasswordWorld();
						multiplayerWorldID = "tabla1";
					}
				}
			}
			break;

			
		}
	}
	
	// Asks the Master Server to return a list of rooms based on worldID
	void GetActiveRooms()
	{
		MasterServer.RequestHostList(multiplayerWorldID);
		// Waits 2.5 seconds so the master server can answer before the list is read.
		Invoke("AutoUpdateList", 2.5f);
	}

	void GetActiveRoomsLocal()
	{
		MasterServer.RequestHostList(localRoomPassword);
		Invoke("AutoUpdateListLocal", 2.5f);
	}
	
	
	void AutoUpdateList()
	{
		roomsOnThatWorld = new ArrayList();
		if(MasterServer.PollHostList().Length != 0)
		{
			foreach(HostData aRoom in MasterServer.PollHostList())
			{
				roomsOnThatWorld.Add(aRoom);
			}
			// Clears the host list after copying it so a later poll doesn't return these hosts
			// again.
			MasterServer.ClearHostList();
		}
		roomDelayPassed = true;
	}

	void AutoUpdateListLocal()
	{
		// The host list is not cleared here, so mainLocal keeps reading the same hosts through
		// PollHostList each frame.
		roomsOnPasswordWorld = new ArrayList();
		if(MasterServer.PollHostList().Length != 0)
		{
			foreach(HostData aRoom in MasterServer.PollHostList())
			{
				roomsOnPasswordWorld.Add(aRoom);
			}
		}
		roomDelayPassed = true;
	}
	
	void CreateMultiplayerWorld()
	{
		Constants.GAMESTATE = Game.MULTIPLAYER;
		gameState = GameState.game;
		
		// Allows up to 5 connections on port 25002 and uses NAT punchthrough when the machine has
		// no public address.
		Network.InitializeServer( 5, 25002, !Network.HavePublicAddress() );
		
		MasterServer.RegisterHost(multiplayerWorldID, playerName+"'s room", "shooter 3d");
		
		StartCoroutine(SetupMultiplayerGame());
	}
	
	
	void CreatePasswordWorld()
	{
		Constants.GAMESTATE = Game.MULTIPLAYER;
		gameState = GameState.game;
		
		Network.InitializeServer( 5, 25002, !Network.HavePublicAddress() );
		
		// Registering under the password as the game type means only clients that request the same
		// password find this room.
		MasterServer.RegisterHost(localRoomPassword, playerName+"'s room", "shooter 3d");
		
		StartCoroutine(SetupMultiplayerGame());
	}
	
	
	// Called from another script once the server connection is established
	public void JoinMultiplayerWorld()
	{
		Constants.GAMESTATE = Game.MULTIPLAYER;
		gameState = GameState.game;
		
		
		StartCoroutine(SetupMultiplayerGame());
	}
	
	// When client disconnects from server, basically do a reload of the level
	void OnDisconnectedFromServer()
	{
		// Reloading the current level resets the scene, this object with it.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	// When another client disconnects, this automatically removes all RPC calls and network views for that client
	void OnPlayerDisconnected(NetworkPlayer networkPlayer)
	{
		// Drops the departed player's buffered RPCs and network-instantiated objects so late
		// joiners don't receive them.
		Network.RemoveRPCs(networkPlayer);
		Network.DestroyPlayerObjects(networkPlayer);
	}
	
	// Run through all the necessary steps to setup a network game
	public IEnumerator SetupMultiplayerGame()
	{
		// Setup is delegated to the GameManager on the same GameObject, and the wait only delays
		// the end of the coroutine.
		transform.GetComponent<GameManager>().SetupMultiplayerGame();
		
		yield return new WaitForSeconds(0.2f);
	}
}
