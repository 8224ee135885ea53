/*
 * Bobs the object up and down around its starting local height, reversing once it passes 0.1 units
 * either way, at a random per-instance speed.
 */
using UnityEngine;

public class FloatingCloud : MonoBehaviour
{
    /// <summary>
    /// Starts false, so each cloud first drifts downward.
    /// </summary>
    private bool isUp;
    private float y;
    private float speed;
	// Use this for initialization
	void Start () {
        y = transform.localPosition.y;
        // Units per second, so at 0.05 a full 0.2-unit swing takes four seconds.
        speed = Random.Range(0.05f, 0.1f);
	}
	
	// Update is called once per frame
    void Update () {
        if (isUp)
        {
            transform.Translate(Vector3.up * speed * Time.deltaTime);
            if (transform.localPosition.y > y + 0.1f)
            {
                isUp = false;
            }
        }
        else
        {
            transform.Translate(Vector3.down * speed * Time.deltaTime);
            if (transform.localPosition.y < y - 0.1f)
            {
                isUp = true;
            }
        }
	}
}
