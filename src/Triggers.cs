/*
 * Two child triggers report to a TriggerParent: the child named "Trigger1" sets t1, and any other
 * child sets t2. Segments switch only on exit. If only t2 is still set, onArray turns on and
 * offArray turns off; if only t1 is set, the reverse happens. For example, entering Trigger1, then
 * Trigger2, then leaving Trigger1 leaves t1 false and t2 true, so onArray turns on.
 */
using UnityEngine;
public class TriggerChild : MonoBehaviour 
{
	private bool triger1;

	// Use this for initialization
	void Start () 
	{
		if (transform.name == "Trigger1"){triger1 = true;}
		else {triger1 = false;}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			// TriggerParent must sit on the direct parent.
			transform.parent.GetComponent<TriggerParent>().TriggerOn(triger1);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			transform.parent.GetComponent<TriggerParent>().TriggerOff(triger1);
		}
	}
}

public class TriggerParent : MonoBehaviour
{
	//trigger bool
	private bool t1 = false;
	private bool t2 = false;

	public GameObject[] offArray;
	public GameObject[] onArray;

	void Start () 
	{
	
	}

	public void TriggerOn(bool trigger1)
	{
		if (trigger1){t1 = true;}
		else {t2 = true;}
	}

	public void TriggerOff(bool trigger1)
	{
		if (trigger1){t1 = false;}
		else {t2 = false;}
		SwitchSegments();
	}

	void SwitchSegments()
	{
		// When both flags or neither are set, no segment changes.
		if (t1 == false && t2 == true)
		{
			foreach (GameObject go in onArray)
			{
				go.SetActive(true);
			}
			foreach (GameObject go in offArray)
			{
				go.SetActive(false);
			}
		}
		if (t1 == true && t2 == false)
		{
			foreach (GameObject go in offArray)
			{
				go.SetActive(true);
			}
			foreach (GameObject go in onArray)
			{
				go.SetActive(false);
			}
		}
	}
}
