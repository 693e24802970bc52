/*
 * Lets a player-name entry in the team lists be dragged between scroll panels. Dropping it on
 * spnlRedTeam or spnlBlueTeam sets the local team constant and reports the change through
 * GameManager.ChangeTeam. SetPlayerName must run first, since it supplies gManager and netPlayer.
 */
using UnityEngine;

public class Drag_PlayerLabel : MonoBehaviour {
	public string lblPlayerName;
	public dfLabel _label;
	GameManager gManager;
	public bool canDestroy = true;
	[HideInInspector]
	public int netPlayer;
	
	public void OnDragStart( dfControl source, dfDragEventArgs args )
	{
		// A drag starts only on the entry whose netPlayer matches the local Network.player parsed
		// as an int, so players can move only their own name.
		if(netPlayer == int.Parse(Network.player.ToString())){
		canDestroy = false;
		lblPlayerName =	_label.Text;

		args.Data = this;
		args.State = dfDragDropState.Dragging;
		args.Use();
		Drag_Cursor.Show( this, args.Position );
		}
	}

	public void OnDragEnd( dfControl source, dfDragEventArgs args )
	{
		Drag_Cursor.Hide();
		// Any drop target other than a dfScrollPanel just hides the cursor and leaves the parent
		// and team unchanged.
		if( args.Target is dfScrollPanel ) {
			canDestroy = true;
			transform.parent = args.Target.transform;
			source.Width =  args.Target.Width;

			// The team depends on the panel's name, and any other scroll panel sets Undeclared.
			if(transform.parent.name == "spnlRedTeam"){
				Constants.TEAM_PLAYER = (int)Team.Red;
				source.Width = args.Target.Width;
			}else if(transform.parent.name == "spnlBlueTeam"){
				Constants.TEAM_PLAYER = (int)Team.Blue;
			}else{
				Constants.TEAM_PLAYER = (int)Team.Undeclared;
			}
			canDestroy = true;
			gManager.ChangeTeam(netPlayer, Constants.TEAM_PLAYER);
			
		}
		
		if( args.State == dfDragDropState.Dropped )
		{
			lblPlayerName =	"proba";
		}
		
	}

	public void OnDragDrop( dfControl source, dfDragEventArgs args )
	{

		// Accepts only data from another Drag_PlayerLabel and marks the drag as Dropped so the
		// source's OnDragEnd sees it.
		if( args.Data is Drag_PlayerLabel )
		{
			Drag_PlayerLabel itemPanel = (Drag_PlayerLabel)args.Data;

			lblPlayerName = itemPanel.lblPlayerName;

			args.State = dfDragDropState.Dropped;
			args.Use();

		}
	}

	public void SetPlayerName(GameManager agameManager,string playerName, int aNetPlayer)
	{
		gManager = agameManager;
		netPlayer = aNetPlayer;
		lblPlayerName = playerName;
		_label.Text = playerName;
	}

	
	
}
