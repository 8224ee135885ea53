/*
 * Stretches this object along x by the camera aspect over a design aspect (a 4:3 screen against a
 * 16:9 design gives 0.75) and enables landscape auto-rotation.
 */
using UnityEngine;

public class ScreenFix : MonoBehaviour 
{
	public float defaultRationX;
	public float defaultRationY;

	// Use this for initialization
	void Start () 
	{
		float defaultRation = defaultRationX / defaultRationY;
		float currentRation = Camera.main.aspect;
		
		transform.localScale = new Vector3(currentRation / defaultRation, 1, 1);

		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.orientation = ScreenOrientation.AutoRotation;
	}	
}
