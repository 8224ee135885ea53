/*
 * Menu that shows the banner through the AdsBanner object if it exists and loads one of two play
 * scenes.
 */
using UnityEngine;

public class SubMenu : MonoBehaviour 
{
	
	// Use this for initialization
	public void Start () 
	{
		if (GameObject.Find ("AdsBanner") != null)
			GameObject.Find ("AdsBanner").SendMessage ("DrawAd");
	}

	public void Mode1()
	{
		Application.LoadLevel("UIPlay1");
	}

	public void Mode2()
	{
		Application.LoadLevel("UIPlay2");
	}
	
}
