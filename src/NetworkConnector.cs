/*
 * Downloads a text listing from server at startup, splits it with the inherited SplitString into
 * app and image URLs, and creates one appEntry per app URL. Each entry then fetches its icon and
 * joins contentContainer only if that download succeeds. Entries therefore appear in the order
 * their icons finish, not in list order.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine.UI;

public class NetworkConnector : StringUtil
{
    [SerializeField] private string server;
    public GameObject appEntry;
    public GameObject contentContainer;

    void Start()
    {
        postToServer(server);
    }

    private void postToServer(string server)
    {
        WWW request = new WWW(server);
        StartCoroutine(WaitForRequest(request, PostCallBack));
    }

    private IEnumerator WaitForRequest(WWW request, Action<WWW> callBack)
    {
        // Yielding a WWW suspends the coroutine until the download completes, after which the
        // callback sees either error or text.
        yield return request;
        callBack(request);
    }

    private void PostCallBack(WWW request)
    {
        if (request.error != null)
        {
            Debug.Log("request error: " + request.error);
        }
        else
        {
            Debug.Log("request success");
            Debug.Log(request.text);

            SetApp(request.text);
        }
    }

    private void SetApp(string text)
    {
        MyTwoList ml = SplitString(text);

        // imageUrls[i] is paired with appUrls[i], so the listing needs at least as many image URLs
        // as app URLs, in matching order.
        for (int i = 0; i < ml.appUrls.Count; i++)
        {
            GameObject instantiatedObject = Instantiate(appEntry) as GameObject;
            instantiatedObject.GetComponent<ItemClick>().appUrl = ml.appUrls[i];

            StartCoroutine(getAppIcon(ml.imageUrls[i], instantiatedObject));
        }
    }

    private IEnumerator getAppIcon(string url, GameObject entry)
    {
        WWW request = new WWW(url);

        yield return request;
        if (request.error == null)
        {
            // Setting image success
            Texture2D texture = request.texture;
            // The sprite covers the whole texture, with its pivot at the centre.
            entry.GetComponentInChildren<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            // Set content parent
            entry.transform.parent = contentContainer.transform;
            entry.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            // Fail delete gameobject
            Destroy(entry);
        }
    }
}
