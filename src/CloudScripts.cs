/*
 * Moves a cloud leftward each frame and destroys it once its world x drops below -15. In the
 * UIMenu scene its height and speed come from its name; in other scenes only a random speed of 0.6
 * to 0.8 is set.
 */
using System;
using UnityEngine;

public class CloudScripts : MonoBehaviour
{
    private float speed;

    private void Start()
    {
        if (Application.loadedLevelName.Equals("UIMenu"))
        {
            Cloud();
        }
        else
        {
            speed = UnityEngine.Random.Range(0.6f, 0.8f);
        }
    }

    /// <summary>
    /// Each "(Clone)" case repeats its base case because Instantiate appends that suffix to the
    /// name, as it does for the clouds Menu spawns. A name matching no case leaves speed at zero,
    /// so the cloud stays in place and Update never destroys it. cloud1 and cloud2 get fixed
    /// heights, while cloud3 and cloud4 get a random height between 1.21 and 3.20.
    /// </summary>
    private void Cloud()
    {
        switch (gameObject.name)
        {
            case "cloud1":
                transform.position = new Vector3(transform.position.x, 0.26f, transform.position.z);
                speed = UnityEngine.Random.Range(0.2f, 0.5f);
                break;
            case "cloud2":
                transform.position = new Vector3(transform.position.x, 3.2f, transform.position.z);
                speed = UnityEngine.Random.Range(0.4f, 0.8f);
                break;
            case "cloud3":
                transform.position = new Vector3(transform.position.x, UnityEngine.Random.Range(1.21f, 3.20f), transform.position.z);
                speed = UnityEngine.Random.Range(0.7f, 0.9f);
                break;
            case "cloud4":
                transform.position = new Vector3(transform.position.x, UnityEngine.Random.Range(1.21f, 3.20f), transform.position.z);
                speed = UnityEngine.Random.Range(0.5f, 0.9f);
                break;
            case "cloud1(Clone)":
                transform.position = new Vector3(transform.position.x, 0.26f, transform.position.z);
                speed = UnityEngine.Random.Range(0.2f, 0.5f);
                break;
            case "cloud2(Clone)":
                transform.position = new Vector3(transform.position.x, 3.2f, transform.position.z);
                speed = UnityEngine.Random.Range(0.4f, 0.8f);
                break;
            case "cloud3(Clone)":
                transform.position = new Vector3(transform.position.x, UnityEngine.Random.Range(1.21f, 3.20f), transform.position.z);
                speed = UnityEngine.Random.Range(0.7f, 0.9f);
                break;
            case "cloud4(Clone)":
                transform.position = new Vector3(transform.position.x, UnityEngine.Random.Range(1.21f, 3.20f), transform.position.z);
                speed = UnityEngine.Random.Range(0.5f, 0.9f);
                break;

        }
    }

    private void Update()
    {
        // Translate moves in local space, while the removal test reads world x.
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        if (transform.position.x < -15)
        {
            Destroy(gameObject);
        }
    }
}
