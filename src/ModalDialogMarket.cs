/*
 * On the yes button, clears the confirm dialog's pending item.
 */
using UnityEngine;

public class ModalDialogMarket : MonoBehaviour {
	
	public bool yes = false;
	public ConfirmDialogMarket confirm;
	
	public void OnClick()
	{
		if(yes && confirm.Item != null){
			confirm.Item = null;
		}
	}
}
