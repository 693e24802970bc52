/*
 * Shows a splash while a level loads asynchronously and moves the slider with the load progress.
 * Once the level has loaded, a click hides the splash, destroys its parent, marks GameManager
 * joined and locks the cursor. The parent survives the level change through DontDestroyOnLoad.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashScreen : MonoBehaviour 
{
	public dfSlider slider;
	public dfLabel splashText;
	public dfTextureSprite splash;
	bool ContinueLevel = false;

	void Awake()
	{
		DontDestroyOnLoad(transform.parent.gameObject);
	}

	void OnClick()
	{
		if (ContinueLevel)
		{
			splashText.Opacity = 0;
			splash.Opacity = 0;
			ContinueLevel = false;
			Destroy(transform.parent.gameObject);
			GameManager gm = FindObjectOfType(typeof(GameManager)) as GameManager;
			gm.joined = true;
			Screen.lockCursor = true;
		}
	}
	
	public void StartSplash(int level)
	{
		// A level of -1 means no load, and the splash stays unchanged.
		if (level != -1)
		{
			splashText.Opacity = 1;
			splash.Opacity = 1;
			StartCoroutine(StartAsync(level));
		}
	}
	
	public IEnumerator StartAsync(int level)
	{
		AsyncOperation async = Application.LoadLevelAsync(level);
		while(!async.isDone)
		{
			yield return null;
			slider.Value = async.progress;
		}
		// After a half-second pause, ContinueLevel lets OnClick dismiss the splash.
		yield return new WaitForSeconds(0.5f);
		splashText.Text = "Click to continue!";
		ContinueLevel = true;
	}
}
