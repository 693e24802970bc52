/*
 * Cycles the material's main texture through nizTextura in either direction and wraps at both
 * ends. counter holds the current index and starts at 0.
 */
using UnityEngine;

public class brisiMalaGlupaSkripta : MonoBehaviour
{
	public Texture[] nizTextura;
	
	public Material terenMat;
	
	private int counter = 0;
	
	public void LeftTexture()
	{
		if(counter == 0)
		{
			counter = nizTextura.Length - 1;
		}else
		{
			counter--;
		}
		
		terenMat.mainTexture = nizTextura[counter];
	}
	
	public void RightTexture()
	{
		if(counter == nizTextura.Length - 1)
		{
			counter = 0;
		}else
		{
			counter++;
		}
		terenMat.mainTexture = nizTextura[counter];
	}
}
