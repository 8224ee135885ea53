using UnityEngine;

public class PlaySplash : MonoBehaviour {

	void Start () {
        // Plays the splash video from streaming assets, then moves to the menu.
        string videoPath = "SplashScreen.mp4"; //folder Stream in your project
        Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.Hidden); //Android device don't support MediaController and not fullscreen
        // Handheld.PlayFullScreenMovie blocks on devices, so this delay starts counting after the
        // video ends.
        Invoke("nextScene", .6f);
	}

    private void nextScene()
    {
        Application.LoadLevel("UIMenu");
    }
    
    private void playSound()
    {
        audio.Play();
    }
}
