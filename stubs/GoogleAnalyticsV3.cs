// Stand-in for the Google Analytics plug-in (global namespace, as the scripts use it): LogScreen prints
// the screen that would be logged.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string title) => Host.Print("screen " + title);
}
