/*
 * Drives the main menu: it spawns a cloud every 8 seconds and handles taps on the menu buttons. A
 * qualifying swipe sets trainRun, which scrolls bg left, enables the train animator and starts
 * spawning smoke. BoundaryMenu calls StopRunning when BG2 leaves its trigger; that clears trainRun
 * and hands input back to TouchScreen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour

{
    public GameObject bg;

    public GameObject smoke;
    public GameObject removeAdsButton;
    public GameObject[] cloud;

    public Transform smokePoint;
    public Transform cloudPoint;

    /// <summary>
    /// While this is true, Update scrolls the background instead of reading input, so taps and
    /// swipes are ignored until the run ends.
    /// </summary>
    private bool trainRun;

    public float minSwipeDistX;
    public string androidPackage;
    public string iosID;
    private Vector2 startPos;


    void Start()
    {
        if (GameObject.Find("AdsBanner") != null)
        {
            GameObject.Find("AdsBanner").SendMessage("DrawMenuAd");
        }
        StartCoroutine(spawnCloud());

        if (GameObject.Find("GA") != null)
        {
            GameObject.Find("GA").SendMessage("LogScreen");
        }
    }

    private void Update()
    {
        if (trainRun)
        {
            bg.transform.Translate(Vector3.left * 2.5f * Time.deltaTime);
        }
        else
        {
            TouchScreen();
        }

    }

    public void StopRunning()
    {
        trainRun = false;
        transform.Find("Train").transform.Find("Train").gameObject.GetComponent<Animator>().enabled = false;
        transform.Find("Train").transform.Find("Train").gameObject.audio.Stop();
    }

    private void TouchScreen()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(r.origin, r.direction, Mathf.Infinity);
            // If the ray hits nothing, no button matches and the press is still recorded below.
            string hitName = hit.collider != null ? hit.collider.name : null;
            if (hitName == "name" || hitName == "btnPlay")
            {
                Application.LoadLevel("UISubMenu");
            }
            else if (hitName == "btnMoreGame")
            {

                Application.OpenURL("market://search?q=pub:Sample+Studio");
            }
            else if (hitName == "btnRate")
            {
                Application.OpenURL("market://details?id=" + androidPackage);
            }
            else if (hitName == "btnExit")
            {
                // Exit shows a full-screen ad if one exists and quits half a second later through
                // Invoke.
                if (GameObject.Find("AdsFull") != null)
                {
                    GameObject.Find("AdsFull").SendMessage("ShowAd");
                }
                Invoke("ExitApp", 0.5f);
            }

            // The press position is stored even after a button tap, so the release below measures
            // a swipe from it.
            startPos = Input.mousePosition;
        }


        if (Input.GetMouseButtonUp(0))
        {
            // Only horizontal distance counts. On a 1080-pixel-wide screen, a press at x = 900
            // released at x = 600 gives 300, which starts the train if minSwipeDistX is below 300.
            // A press in the left half (x ≤ 540) never starts it.
            float swipeDistHorizontal = (new Vector3(Input.mousePosition.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
            if (swipeDistHorizontal > minSwipeDistX && startPos.x > Screen.width / 2)
            {
                trainRun = true;
                transform.Find("Train").transform.Find("Train").gameObject.GetComponent<Animator>().enabled = true;
                StartCoroutine(spawnSmoke());
            }
        }
    }

    private IEnumerator spawnSmoke()
    {
        // Smoke and the train sound repeat every 2 seconds, and the loop ends at the first check
        // after StopRunning clears trainRun.
        while (trainRun)
        {
            GameObject s = Instantiate(smoke) as GameObject;
            s.transform.position = smokePoint.position;
            transform.Find("Train").transform.Find("Train").gameObject.audio.Play();
            yield return new WaitForSeconds(2);
        }
    }

    private IEnumerator spawnCloud()
    {
        while (true)
        {
            // cloud must hold at least one prefab for the random index to be valid.
            Instantiate(cloud[UnityEngine.Random.Range(0, cloud.Length)], cloudPoint.position, Quaternion.identity);
            yield return new WaitForSeconds(8);
        }
    }

    private void ExitApp()
    {
        Application.Quit();
    }
}
