/*
 * On the yes button, runs clickGun on the confirm dialog's pending gun, then clears it.
 */
using UnityEngine;

public class ModalDialogShop : MonoBehaviour {
	
	public bool yes = false;
	public ConfirmDialogShop confirm;
	
	public void OnClick()
	{
		if(yes && confirm.Gun != null){
			confirm.Gun.clickGun();
			confirm.Gun = null;
		}
	}
}
