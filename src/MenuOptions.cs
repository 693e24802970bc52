/*
 * Shows or hides the chat control, saves the choice in PlayerPrefs under Chat, and highlights the
 * active button in yellow.
 */
using System;
using UnityEngine;

public class MenuOptions : MonoBehaviour {
	
	public dfControl con;
	public dfButton hide;
	public dfButton show;
	
	/// <summary>
	/// A value of 1 shows chat and calls ServerControl.ShowChat, and any other value hides it. The
	/// getter reads the control's visibility, so a stored 2 reads back as 0.
	/// </summary>
	public int ShowChat{
		set{
			PlayerPrefs.SetInt("Chat", value);
			con.IsVisible = value==1;
			if(value == 1){
				hide.TextColor = Color.white;
				show.TextColor = Color.yellow;
				ServerControl serverControl = FindObjectOfType(typeof(ServerControl)) as ServerControl;
				serverControl.ShowChat();
			}else{
				hide.TextColor = Color.yellow;
				show.TextColor = Color.white;
			}
		}
		get{
			return (con.IsVisible)? 1 : 0;
		}
	}
	
	void OnEnable(){
		if(PlayerPrefs.HasKey("Chat")){
			ShowChat = PlayerPrefs.GetInt("Chat");
		}else{
			PlayerPrefs.SetInt("Chat", ShowChat);
		}
	}
	
	public void ChatActivated(object sender, EventArgs args)
	{
		ShowChat = ((DemoListField)sender).SelectedIndex;
	}
	
	public void Show(){
		ShowChat = 1;
	}
	
	public void Hide(){
		ShowChat = 0;
	}
}
