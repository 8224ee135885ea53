/*
 * Drives every scene of the example through Program.Command strings (wait, tap, drag, click, key,
 * pause and resume), then checks the loaded scene, GameObjects and Host.log. Each log line begins
 * with a time followed by a space and the message, and the helpers match on the part after that
 * space. Each test restarts from the splash through Program.Start, so tests depend on a full
 * reload rather than on each other.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each scene of the example driven with the commands that a user types.</summary>
public class SceneTests
{
    /// <summary>
    /// 50/3 is about 16.667, so the backgrounds are expected at about 33.333 for BG1 and 50 for
    /// BG2.
    /// </summary>
    const float screenWidth = 50f / 3;

    static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    /// <summary>
    /// Matches by suffix, so "sound C" counts lines ending " sound C" but not " sound ABCSong".
    /// </summary>
    static int Count(string text) => Host.log.Count(line => line.EndsWith(" " + text));
    static bool Printed(string text) => Count(text) > 0;
    /// <summary>
    /// Takes the first matching line and parses its first space-separated token with invariant
    /// culture. For example, a line "12.5 quit" gives 12.5.
    /// </summary>
    static double TimeOf(string text) => double.Parse(Host.log.First(line => line.EndsWith(" " + text)).Split(' ')[0], CultureInfo.InvariantCulture);
    static string Scene => Application.loadedLevelName;

    /// <summary>
    /// The 0.7 second wait passes the 0.6 second splash switch that the first test pins down.
    /// </summary>
    static void ToMenu()
    {
        Program.Start();
        Run("wait 0.7");
    }

    [Fact]
    public void SplashPlaysTheMovieThenLoadsTheMenuAfterSixTenthsOfASecond()
    {
        Program.Start();
        Run("wait 0.5");
        Assert.True(Printed("movie SplashScreen.mp4"));
        Assert.Equal("UISplash", Scene);
        Run("wait 0.2");
        Assert.Equal("UIMenu", Scene);
    }

    [Fact]
    public void MenuShowsItsBannerAndCloudsAndItsButtonsOpenTheirSceneOrStorePage()
    {
        ToMenu();
        Assert.True(Printed("banner shown TopRight"));
        Assert.True(Printed("screen GoogleAnalytics_UIMenu"));
        Run("wait 8.2");
        var clouds = Host.SceneObjects.Where(g => g.name.StartsWith("cloud") && g.name.EndsWith("(Clone)")).ToList();
        Assert.Equal(2, clouds.Count);
        Assert.True(clouds[0].transform.position.x < 10);
        Assert.InRange(GameObject.Find("name").transform.localPosition.y, 2.4f - 0.01f, 2.6f + 0.01f);

        // Taps are in screen pixels. Those at y 72 hit the top buttons: publisher search, app
        // details, then at x 640 the interstitial followed by a quit about 0.5 seconds later,
        // compared to one decimal place.
        Run("tap 160 72", "tap 400 72");
        Assert.True(Printed("open market://search?q=pub:Sample+Studio"));
        Assert.True(Printed("open market://details?id=com.samplestudio.alphabet"));
        Run("tap 640 72");
        Assert.True(Printed("interstitial shown"));
        Assert.False(Host.quit);
        Run("wait 1");
        Assert.Equal(0.5, TimeOf("quit") - TimeOf("interstitial shown"), 1);

        foreach (var title in new[] { "tap 400 360", "tap 400 240" })
        {
            // Reloads for each title, because tapping one leaves the menu.
            ToMenu();
            Run(title);
            Assert.Equal("UISubMenu", Scene);
        }
    }

    [Fact]
    public void SwipeRunsTheTrainWithSmokeUntilBG2LeavesTheBoundary()
    {
        ToMenu();
        var train = GameObject.Find("Menu").transform.Find("Train").Find("Train");
        // A 200-pixel right-to-left drag that starts in the right half.
        Run("drag 700 300 500 300 0.3", "wait 1");
        Assert.True(train.GetComponent<Animator>().enabled);
        Assert.True(Printed("sound whistle"));
        var puff = GameObject.Find("smoke(Clone)").transform;
        // Each puff is expected to be scaled between 0.6 and 1.6 and to drift left of its spawn
        // point.
        Assert.InRange(puff.localScale.x, 0.6f, 1.6f);
        Assert.True(puff.position.x < GameObject.Find("smokePoint").transform.position.x);

        // After 6 seconds BG1 has reached two screen widths while the train still runs. After 7
        // more, BG2 reaches three and the animator and audio stop. The smoke is gone 3.1 seconds
        // later.
        Run("wait 6");
        Assert.Equal(2 * screenWidth, GameObject.Find("BG1").transform.localPosition.x, 3);
        Assert.True(train.GetComponent<Animator>().enabled);
        Run("wait 7");
        Assert.Equal(3 * screenWidth, GameObject.Find("BG2").transform.localPosition.x, 3);
        Assert.False(train.GetComponent<Animator>().enabled);
        Assert.False(train.audio.isPlaying);
        Run("wait 3.1");
        Assert.Null(GameObject.Find("smoke(Clone)"));
    }

    [Theory]
    [InlineData("drag 300 300 100 300 0.3")]
    [InlineData("drag 700 300 650 300 0.3")]
    public void SwipeFromTheLeftHalfOrNoFurtherThanMinSwipeDistXLeavesTheTrain(string swipe)
    {
        ToMenu();
        Run(swipe, "wait 1");
        Assert.False(GameObject.Find("Menu").transform.Find("Train").Find("Train").GetComponent<Animator>().enabled);
        Assert.Equal(0, GameObject.Find("bg").transform.localPosition.x);
    }

    [Fact]
    public void SubMenuButtonsOpenTheModesAndTheBackKeyGoesOneSceneBackThenQuits()
    {
        ToMenu();
        Run("tap 400 240", "wait 0.1");
        Assert.True(Printed("banner shown TopLeft"));
        Run("click Mode1");
        Assert.Equal("UIPlay1", Scene);
        // Escape returns to the previously loaded scene, so from UIPlay2 it goes to UIPlay1 rather
        // than the sub menu. Two more presses go UIPlay1 → UISubMenu → UIMenu.
        Run("key Escape");
        Assert.Equal("UISubMenu", Scene);
        Run("click Mode2");
        Assert.Equal("UIPlay2", Scene);
        Run("key Escape");
        Assert.Equal("UIPlay1", Scene);
        Run("key Escape", "key Escape", "wait 0.1");
        Assert.Equal("UIMenu", Scene);
        // These objects must survive every load as single instances. The TopRight banner is shown
        // once per visit to the menu, hence two.
        foreach (var kept in new[] { "AdsBanner", "AdsFull", "GA" })
            Assert.Single(Host.SceneObjects, g => g.name == kept);
        Assert.Equal(2, Count("banner shown TopRight"));

        var activations = Count("FB activate app");
        // A pause followed by a resume logs exactly one more app activation.
        Run("pause", "resume");
        Assert.Equal(activations + 1, Count("FB activate app"));
        Run("key Escape");
        Assert.True(Printed("interstitial shown"));
        Run("wait 1");
        Assert.Equal(0.5, TimeOf("quit") - TimeOf("interstitial shown"), 1);
    }

    static void ToMode(string mode)
    {
        ToMenu();
        Run("tap 400 240", "click " + mode, "wait 0.1");
    }

    [Fact]
    public void Mode1CatchesTheLettersThatMeetTheCatcherAndTheGalleryShowsThem()
    {
        ToMode("Mode1");
        Assert.True(Printed("screen GoogleAnalytics_UIPlay1"));
        // The help object is visible at 2 seconds and gone by 3.1.
        Run("wait 2");
        Assert.NotNull(GameObject.Find("help"));
        Run("wait 1.1");
        Assert.Null(GameObject.Find("help"));
        // A drag along y 100 from x 400 to 800 is expected to leave the catcher between world x 3
        // and 5.
        Run("wait 20", "drag 400 100 800 100 0.6");
        var catcher = GameObject.Find("catcher").transform;
        Assert.InRange(catcher.position.x, 3, 5);
        Run("wait 38.5");
        Assert.True(Printed("particles firework1"));
        Assert.Null(GameObject.Find("chara(Clone)"));
        Assert.Equal(1.4f, GameObject.Find("castle").transform.localScale.x, 3);
        Assert.Contains(Host.SceneObjects, g => g.name == "sparkle(Clone)");

        // charIndexes holds 0-based letter indexes; between 2 and 25 are expected to have been
        // caught.
        var caught = GameObject.Find("GameController").GetComponent<Mode1Controller>().charIndexes;
        Assert.InRange(caught.Count, 2, 25);
        var frames = GameObject.Find("charContainer").transform;
        Assert.Equal(26, frames.childCount);
        // Frame i shows its letter only if index i was caught, and then its sprite and sound both
        // name 'A'+i. For example, i = 2 gives "C".
        for (int i = 0; i < 26; i++)
        {
            var letter = frames.GetChild(i).Find("Char").gameObject;
            Assert.Equal(caught.Contains(i), letter.activeSelf);
            if (letter.activeSelf) Assert.Equal(((char)('A' + i)).ToString(), letter.GetComponent<Image>().sprite.name);
            if (letter.activeSelf) Assert.True(Printed("sound " + (char)('A' + i)));
        }

        // Frame 3 here is letter C. Its sound must be the second-to-last log line, and Split(' ',
        // 2) removes the time.
        Run("click btnFrame 3");
        Assert.Equal("sound C", Host.log[^2].Split(' ', 2)[1]);
        Assert.True(Printed("trigger Hit on frame(Clone)"));
        // rePlay reloads UIPlay1, which gives a second "scene UIPlay1" line. Back twice from
        // UIPlay2 steps through UIPlay1 to the sub menu.
        Run("click rePlay");
        Assert.Equal(2, Count("scene UIPlay1"));
        Run("click Next");
        Assert.Equal("UIPlay2", Scene);
        Run("click Back", "click Back");
        Assert.Equal("UISubMenu", Scene);
    }

    [Fact]
    public void ScreenFixScalesTheBackgroundByTheCameraAspectOverTheDefaultRatio()
    {
        // Autorotation is cleared first so the test shows that the scene turns it back on.
        Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = false;
        ToMode("Mode1");
        // (800/480) / (16/9) = 1.6667 / 1.7778 = 0.9375.
        Assert.Equal((800f / 480) / (16f / 9), GameObject.Find("background").transform.localScale.x, 4);
        Assert.True(Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight);
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
    }

    [Fact]
    public void Mode2FliesTheLettersIntoTheGridThenAnimatesEachOnTheSecondPass()
    {
        ToMode("Mode2");
        Assert.True(Printed("sound ABCSong"));
        Run("wait 45");
        var grid = GameObject.Find("nodeContainer").transform;
        Assert.Equal(26, grid.childCount);
        for (int i = 0; i < 26; i++)
        {
            var letter = grid.GetChild(i);
            Assert.Equal(((char)('A' + i)).ToString(), letter.GetComponent<SpriteRenderer>().sprite.name);
            // Seven letters per row, with x starting at -4.5 in steps of 1 and y starting at 3 in
            // steps of -1.25. For example, i = 9 gives (-2.5, 1.75, 0).
            Assert.Equal(new Vector3(-4.5f + i % 7, 3 - 1.25f * (i / 7), 0), letter.localPosition);
            Assert.True(letter.GetComponent<Animator>().enabled);
        }
        Run("click Replay");
        Assert.Equal(2, Count("scene UIPlay2"));
        Run("click Back");
        Assert.Equal("UIPlay1", Scene);
    }

    [Fact]
    public void NoteLengthIsOneBeatAtLengthEightAndABeatIsSixtyOverTheTempo()
    {
        // NoteLength is private and is called through reflection with a length and a beat in
        // seconds (60 over the tempo). Both cases fit beat × length ÷ 8: 0.5 × 4 ÷ 8 = 0.25 and
        // 1.5 × 8 ÷ 8 = 1.5.
        var noteLength = typeof(Mode2Controller).GetMethod("NoteLength", BindingFlags.Instance | BindingFlags.NonPublic);
        var song = new GameObject("song").AddComponent<Mode2Controller>();
        Assert.Equal(0.25f, (float)noteLength.Invoke(song, new object[] { 4f, 60f / 120 }), 4);
        Assert.Equal(1.5f, (float)noteLength.Invoke(song, new object[] { 8f, 60f / 40 }), 4);
    }
}
