using UnityEngine;

public class Drag_Cursor : MonoBehaviour
{
	/// <summary>
	/// The label is static, so only one drag cursor can exist; the static methods require Start to
	/// have run first or they dereference null.
	/// </summary>
	static dfLabel _label;

	/**
	 * Setup
	 */
	public void Start()
	{
		_label = this.GetComponent<dfLabel>();
		_label.IsVisible = false;
	}
	
	/**
	 * Update on Each Frame
	 */
	public void Update()
	{
		if( _label.IsVisible )
		{
			SetPosition( Input.mousePosition );
		}
	}

	public static void Show( Drag_PlayerLabel item, Vector2 Position )
	{
		SetPosition( Position );
		
		_label.IsVisible = true;
		_label.BringToFront();
		_label.Text = item.lblPlayerName;
	}
	
	public static void Hide()
	{
		_label.IsVisible = false;
	}
	
	public static void SetPosition( Vector2 position )
	{
		position = _label.GetManager().ScreenToGui( position );
		// Position is first converted from screen to GUI coordinates, then offset by half the
		// size, so a 100x20 label sits 50 left and 10 up of the pointer.
		_label.RelativePosition = position - (_label.Size * 0.5f); // set the label's position to the current touch position. We subtract half the size of the label so the picked up item hangs off the cursor by the object's center
	}
}
