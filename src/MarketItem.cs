/*
 * Purchase button for one store item. On click it turns the object's name into a store SKU and
 * passes it to InAPP.StartPurchase.
 */
using System;
using UnityEngine;

public class MarketItem : MonoBehaviour {
	
	private String itemName = String.Empty;
	
	/// <summary>
	/// The setter stores the mapped SKU, not the value it is given.
	/// </summary>
	public String Name{
		set{
			itemName = SetName(value);
		}
		get{
			return itemName;
		}
	}
	
	/// <summary>
	/// mazerunnerN and shooterN both give iosmazecraftsurvival_itemN for N from 1 to 7. Any other
	/// name logs a message and yields a single space.
	/// </summary>
	private String SetName(String objectName){
		String result = " ";
		switch(objectName){
			case "mazerunner1":
			case "shooter1":
				result = "iosmazecraftsurvival_item1";
				break;
			case "mazerunner2":
			case "shooter2":
				result = "iosmazecraftsurvival_item2";
				break;
			case "mazerunner3":
			case "shooter3":
				result = "iosmazecraftsurvival_item3";
				break;
			case "mazerunner4":
			case "shooter4":
				result = "iosmazecraftsurvival_item4";
				break;
			case "mazerunner5":
			case "shooter5":
				result = "iosmazecraftsurvival_item5";
				break;
			case "mazerunner6":
			case "shooter6":
				result = "iosmazecraftsurvival_item6";
				break;
			case "mazerunner7":
			case "shooter7":
				result = "iosmazecraftsurvival_item7";
				break;
			default:
			Debug.Log("hahah ne zove se tako, magarce pogledaj ime!!!");
				break;
		}
		
		return result;
	}
	
	private void OnClick()
	{
		InAPP iAP = FindObjectOfType(typeof (InAPP)) as InAPP;
		if(iAP != null){
			// The name is mapped on the first click and reused afterwards. An unknown name stores
			// a space, which is not empty, so it is not mapped again.
			if(Name == String.Empty){
				Name = (transform).name;
			}
			iAP.StartPurchase(Name);
		}
	}
}
