/*
 * Moves the object sideways while the mouse button is held and plays two fireworks on trigger
 * contacts. Each frame, swipe compares the pointer's converted x with the previous frame's value
 * and calls moveRight or moveLeft when the difference goes beyond ±1. A "Char"-tagged contact is
 * also recorded in the GameController's Mode1Controller.
 */
using UnityEngine;

public class Player1Controller : MonoBehaviour {

    public float moveDistance;
    public Vector2 boundary;

    private Mode1Controller mC;
    private Vector3 prePos;

    [SerializeField]
    private GameObject[] firework;


    void Awake ()
    {
        // Stops both fireworks at load so they play only on a trigger contact; firework needs at
        // least two elements.
        firework [0].GetComponent<ParticleSystem> ().Stop ();
        firework [1].GetComponent<ParticleSystem> ().Stop ();
    }

    // Use this for initialization
    void Start () {
        mC = GameObject.Find ("GameController").GetComponent<Mode1Controller> ();
	}
	
	// Update is called once per frame
	void Update () {
        swipe();
	}

    public void swipe()
    {
        if (Input.GetMouseButtonDown (0))
            prePos = Camera.main.WorldToViewportPoint(Input.mousePosition);
        if (Input.GetMouseButton(0))
        {
            // Difference from the previous frame's x, since prePos is refreshed below on every
            // held frame.
            float positionX = Camera.main.WorldToViewportPoint(Input.mousePosition).x - prePos.x;

            if (positionX > 1.0f)
                moveRight();
            else if(positionX < -1.0f)
                moveLeft();
            prePos = Camera.main.WorldToViewportPoint(Input.mousePosition);
        }
        if(Input.GetMouseButtonUp(0))
            prePos = Vector3.zero;
    }

    public void moveLeft()
    {
        transform.Translate(Vector3.left * moveDistance * Time.deltaTime, Space.World);
        Vector3 newPos = transform.localPosition;
        // Keeps local x within boundary.x to boundary.y, so boundary.x should not exceed
        // boundary.y.
        newPos.x = Mathf.Clamp(transform.localPosition.x, boundary.x, boundary.y);
        transform.localPosition = newPos;
    }

    public void moveRight()
    {
        transform.Translate(Vector3.right * moveDistance * Time.deltaTime, Space.World);
        Vector3 newPos = transform.localPosition;
        newPos.x = Mathf.Clamp(transform.localPosition.x, boundary.x, boundary.y);
        transform.localPosition = newPos;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag.Equals("Char"))
        {
            col.gameObject.SendMessage("hitMonkey");
            // Needs a CharController on the collider.
            mC.charIndexes.Add(col.gameObject.GetComponent<CharController>().charIndex);
            firework [0].GetComponent<ParticleSystem> ().Play ();
            firework [1].GetComponent<ParticleSystem> ().Play ();
        }

        if (col.name.Equals ("Finish")) {
            firework [0].GetComponent<ParticleSystem> ().Play ();
            firework [1].GetComponent<ParticleSystem> ().Play ();
        }
    }
}
