/*
 * A smoke puff drifts left at 0.8 units per second while growing from its initial scale to 1.6
 * over 3 seconds, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class SmokeScripts : MonoBehaviour
{
	private Vector3 defaultScale;
	void Start ()
	{
		defaultScale = transform.localScale;
		StartCoroutine(SmokeBigger(3f));
	}

	void Update ()
	{
		transform.Translate(Vector3.left * 0.8f * Time.deltaTime);
	}

	public IEnumerator SmokeBigger(float time)
	{
		float currentTime = 0f;
		do
		{
			transform.localScale = Vector3.Lerp(defaultScale, new Vector3(1.6f, 1.6f, 1f), currentTime/time);
			currentTime += Time.deltaTime;
			yield return null;
		}while(currentTime <= time);

		Destroy(gameObject);
	}
}
