using UnityEngine;

/// <summary>
/// Script of a promo list entry; its Button opens the app's link.
/// </summary>
public class ItemClick : MonoBehaviour
{
    public string appUrl;

    public void OpenApp()
    {
        Application.OpenURL(appUrl);
    }
}
