/*
 * Reads a song's tempo and notes from an XML resource and steps through them on a coroutine,
 * waiting each note's length. In a first pass the first 26 counted notes each fly a character
 * sprite into a grid, and later notes may spawn short-lived decorative sprites. After 46 counted
 * notes it replays from the ninth note and enables each grid node's Animator in turn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

public class Mode2Controller : MonoBehaviour 
{
	[SerializeField] Vector3 startPosition;
	Vector3 nodePosition;

	[SerializeField] GameObject node;
	[SerializeField] GameObject nodeContainer;
	[SerializeField] GameObject noode;
	[SerializeField] Transform spawnPos;
	public Sprite[] charSprites;
	public Sprite[] noodeS;
	int charIndex = 0;
	public Text t;
	XmlDocument doc = new XmlDocument();

	// Use this for initialization
	void Start () 
	{
		nodePosition = startPosition;
		StartCoroutine(SpawnNote());

		if (GameObject.Find ("AdsBanner") != null)
			GameObject.Find ("AdsBanner").SendMessage ("DrawAd");

		if (GameObject.Find ("GA") != null)
			GameObject.Find ("GA").SendMessage ("LogScreen");
	}

	IEnumerator SpawnNote()
	{
		int i = 0;
		TextAsset textAsset = (TextAsset) Resources.Load("ABCSong", typeof(TextAsset));

		doc.LoadXml(textAsset.text);
		float tempo = float.Parse(doc.SelectSingleNode("//music/game/tempo").InnerText);
		// Seconds per beat, e.g. tempo 120 gives 0.5.
		float speedRatio = 60 / tempo;
		XmlNodeList notes = doc.SelectNodes ("//music/game/pos");
		Debug.Log (notes.Count);
		audio.Play ();
				
		for (int j = 0; j < notes.Count; j++)
		{
			int index = int.Parse(notes[j]["node"].InnerText);
			float length = float.Parse(notes[j]["long"].InnerText);

			// Notes with node value 52 spawn nothing and are not counted, but still wait their
			// length.
			if (index != 52)
			{

				if(charIndex < 26) {
					if(pass==0) {
						SpawnNode();
					} else {
						NodeAnim(charIndex);
					}
					charIndex ++;

				} else {
					if(index!=49&&Random.value<0.5f) {
						GameObject nodee = (GameObject) Instantiate(noode);
						nodee.transform.localPosition = spawnPos.position ;
						nodee.GetComponent<SpriteRenderer>().sprite = noodeS[Random.Range(0,noodeS.Length)];
						Destroy(nodee, 4f);
					}
					if(pass==1&&i==45)break;

				}

				i++;
				// After 46 counted notes the second pass begins; j becomes 8 after the loop
				// increment, so the replay starts at the ninth note.
				if(i==46) {
					charIndex = 0;
					pass = 1;
					j = 7;
					i= 0;
				}


			}
			float waitTime = NoteLength(length, speedRatio);
			yield return new WaitForSeconds(waitTime);	
		}


	}

	float NoteLength(float length, float speedRatio) {
		// A length of 8 is one beat, e.g. length 4 at tempo 120 waits 4 / 8 * 0.5 = 0.25 s.
		float waitTime = length / 8 * speedRatio;

		return waitTime;
	}

	int pass = 0;
	void SpawnNode()
	{
		GameObject instant = (GameObject) Instantiate(node);
		instant.transform.localPosition = spawnPos.position ;
		instant.transform.parent = nodeContainer.transform;
		StartCoroutine(nodeMove(instant));
	}

	void NodeAnim(int i)
	{
		nodeContainer.transform.GetChild(i).GetComponent<Animator>().enabled = true;
	}

	IEnumerator nodeMove(GameObject node)
	{
		Vector3 bending = Vector3.down;
		Vector3 pos = node.transform.localPosition;
		Vector3 des = nodePosition;

		// Claims this cell and moves one unit right; past x 1.5 the next cell wraps to the start
		// column, 1.25 lower.
		nodePosition.x++;

		if(nodePosition.x > 1.5f) {
			nodePosition.x = startPosition.x;
			nodePosition.y -= 1.25f;
		}

		// 스프라이트 선정
		node.GetComponent<SpriteRenderer>().sprite = charSprites[cIndex];
		cIndex ++;
		if(cIndex == charSprites.Length) cIndex = 0;
		// Duration for moving at 5 units per second along x, e.g. from x 6 to x -2 takes 1.6 s.
		float time = (pos.x - des.x) / 5.0f;
		float currentTime = 0.0f;
		
		do
		{
			Vector3 currentPos = Vector3.Lerp(pos, des, currentTime/time);
			// Adds a downward dip that peaks at one unit mid-flight and is zero at both ends.
			currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(currentTime / time) * Mathf.PI);
			currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01(currentTime / time) * Mathf.PI);
			currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01(currentTime / time) * Mathf.PI);
			
			node.transform.localPosition = currentPos;
			currentTime += Time.deltaTime;
			yield return null;
		} while(currentTime <= time);

		node.transform.localPosition = des;
	}
	int cIndex = 0;
	public void Back()
	{
		Application.LoadLevel("UIPlay1");
	}
	
	public void Replay()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
