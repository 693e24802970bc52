/*
 * Shows one strip of a 256-pixel health bar atlas on a quad by rewriting its four mesh UVs, moving
 * to the next strip on each checkHitP call, and turns the quad toward the main camera every half
 * second. index starts at 11 and counts down; ResetHealth restores it and hides the quad.
 */
using UnityEngine;
using System.Collections;

public class HealthBarTexture : MonoBehaviour {

	public int index = 11;
	private Camera cam;
	private Mesh mesh;
	
	int texRes = 256;
	Vector2 texPos1 = new Vector2();
	Vector2 texPos2 = new Vector2();
	Vector2 texPos3 = new Vector2();
	Vector2 texPos4 = new Vector2();

	float offset = 2;
	float heightOfOne = 11;
	float widthOfOne = 249;
	float x2;

	Vector2[] uv = new Vector2[4];

	void Start(){
		renderer.enabled = false;
		x2	= (offset+widthOfOne)/texRes;
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		checkHitP();
		StartCoroutine(LookAtCamera());
	}

	public void ResetHealth(){
		index = 11;
		renderer.enabled = false;
		x2	= (offset+widthOfOne)/texRes;
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		checkHitP();
	}

	public void checkHitP()
	{
		// Once index reaches -1, further calls leave the UVs unchanged.
		if (index != -1)
		{
			mesh.uv = SetUV();
			index--;
		}
	}
	
	Vector2[] SetUV()
	{
		// At index 11 the top edge is (256 - 11*13)/256 = 113/256 and the bottom (256 - (22 +
		// 110))/256 = 124/256, an 11-pixel strip spanning x from 2/256 to x2 = 251/256.
		texPos1.Set(offset/texRes, (texRes - index * (heightOfOne + offset)) / texRes);
		texPos2.Set(x2, (texRes - index * (heightOfOne + offset)) / texRes);
		texPos3.Set(offset/texRes, (texRes - (index * offset + (index - 1) * heightOfOne)) / texRes);
		texPos4.Set(x2, (texRes - (index * offset + (index - 1) * heightOfOne)) / texRes);
		uv[0] = texPos1;
		uv[1] = texPos2;
		uv[2] = texPos3;
		uv[3] = texPos4;
		return uv;        
	}
	public void SetVisible(bool vis){
		renderer.enabled = vis;
	}

	IEnumerator LookAtCamera(){
		// Waits one frame before looping; if no camera was cached yet, the first turn comes half a
		// second after it is found.
		yield return null;
		while(true){
			if(cam != null){
				transform.LookAt(cam.transform.position);
			}
			else{
				cam = Camera.main;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
