using UnityEngine;

/// <summary>
/// The multiplayer session's control: the network messages start the session in GameManager, and
/// while the chat box is shown its field sends what is typed to everyone.
/// </summary>
public class ServerControl : MonoBehaviour
{
	public GameManager gManager;
	public dfControl chatBox;
	string chatText = string.Empty;

	public void ShowChat()
	{
		chatBox.IsVisible = true;
	}

	void OnServerInitialized()
	{
		gManager.InitializeServer();
		gManager.JustEnteredRoomOnJoin();
	}

	void OnConnectedToServer()
	{
		gManager.JustEnteredRoomOnJoin();
	}

	void OnGUI()
	{
		if (!chatBox.IsVisible)
		{
			return;
		}
		GUI.skin.textField.name = "chatTextF";
		chatText = GUI.TextField(new Rect(10, Screen.height - 40, 200, 30), chatText, 100);
		if (GUI.Button(new Rect(220, Screen.height - 40, 80, 30), "send") && chatText != string.Empty)
		{
			gManager.SendMessageToEveryone(chatText);
			chatText = string.Empty;
		}
	}
}
