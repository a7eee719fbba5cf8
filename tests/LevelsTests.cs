using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The levels map, reached from the main menu's Levels button.
public class LevelsTests
{
    const string M = "Main Canvas/menu9x16/";

    static void ToLevels(string prefs)
    {
        // helper=1 is the value the tour saves once finished, so Play here does not start the
        // tour.
        Play.Start("helper=1 " + prefs);
        Play.Do("wait 1", "tap " + M + "Main Window/Levels", "wait 1");
    }

    static string Mat(string path) => Play.Get<Renderer>(path).sharedMaterial.name;

    // Open levels lit, stars gold, clouds lifted, the camera and pointer at the next level;
    // tapping an open level selects it, a closed one not; "Level N" loads the game at that level
    [Fact]
    public void LevelsMap()
    {
        // Level 17 is the last finished, with 2 of 3 stars, and 18 is the next open level. So cube
        // 18 is lit, 19 is dark and star 3 stays plain.
        ToLevels("level=17 currentLevel=18 level17_stars=2");
        Assert.Equal(("active", "dark"), (Mat("Level Cube 18"), Mat("Level Cube 19")));
        Assert.Equal(("gold", "gold", "star"), (Mat("Level Cube 17/Star 1"), Mat("Level Cube 17/Star 2"), Mat("Level Cube 17/Star 3")));
        Assert.Equal((false, false, true), (Play.Active("Clouds 1"), Play.Active("Clouds 2"), Play.Active("Clouds 3")));
        // This is the camera's x when it is centred on level 18, checked to 3 decimals.
        Assert.Equal(-19.51141f, Camera.main.transform.position.x, 3);
        Assert.Equal(Play.Obj("Level Cube 18").transform.position.x, Play.Obj("Pointer").transform.position.x);
        // The closed level 19 is tapped last, and the level pref still reads 3, so the closed tap
        // changes nothing.
        Play.Do("tap Level Cube 3", "tap Level Cube 19");
        Assert.Equal((3, "3"), (Play.Pref("level"), Play.Text(M + "Menus/Player Fields/Level")));
        Assert.Equal(Play.Obj("Level Cube 3").transform.position.z, Play.Obj("Pointer").transform.position.z);
        Play.Do("tap Level 12");
        Assert.Equal(("game", 12), (SceneManager.GetActiveScene().name, Play.Pref("level")));
    }

    // A pinch changes the camera's field of view; a one-finger swipe pans the camera and the canvas
    [Fact]
    public void PinchAndSwipe()
    {
        ToLevels("");
        var cam = Camera.main;
        Play.Do("pinch 200 600");
        Assert.Equal(48f, cam.fieldOfView, 2);
        // The closing pinch widens the field of view from 48 to 63.
        Play.Do("pinch 600 100");
        Assert.Equal(63f, cam.fieldOfView, 2);
        float x = cam.transform.position.x, canvas = Play.Obj("Main Canvas").transform.position.x;
        // A 500 px swipe to the right moves the camera and the canvas by the same 1.5 units, so
        // the canvas keeps pace with the camera.
        Play.Do("swipe 300 800 800 800");
        Assert.Equal(x + 1.5f, cam.transform.position.x, 3);
        Assert.Equal(canvas + 1.5f, Play.Obj("Main Canvas").transform.position.x, 3);
    }
}
