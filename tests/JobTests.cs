/*
 * Plays the game end to end through Program.Do text commands (clicks by name, waits in seconds,
 * touches at screen points, back). In the order it walks, the scenes are the splash (0), menu (1),
 * truck selection (2), level list (3) and the level itself (4, the scene that Replay on level 1
 * reloads). ToMenu and ToLevel give each test the same fresh start, and assertions read the engine
 * log, drawn textures, scene objects and static fields.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the example's scenes and commands as a player would.</summary>
public class JobTests
{
    static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Do(line);
    }

    static void ToMenu()
    {
        Program.Start();
        // The splash is still loaded at 5.9 s and the menu at 6.1 s, so 6.1 is the first wait sure
        // to land on the menu.
        Do("wait 6.1");
    }

    static Transform ToLevel(int level)
    {
        ToMenu();
        Do("click Play", "wait 0.1", "click Select", "wait 0.1", "click level " + level, "wait 0.1");
        // Clearing here leaves the log holding only what the level itself wrote.
        EngineHost.Log.Clear();
        return GameObject.FindGameObjectWithTag("Truck").transform;
    }

    /// <summary>
    /// Gas and Brake end in a space so that a hold time can be appended, while Gear already carries
    /// its 0.1 s tap.
    /// </summary>
    const string Gas = "touch 1800 150 ", Gear = "touch 1800 530 0.1", Brake = "touch 1500 100 ";

    static bool Shown(string name) => GameObject.Find(name) != null;

    [Fact]
    public void SplashStartsTheAdsThenLoadsTheMenu()
    {
        Program.Start();
        Do("wait 5.9");
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("AdMob: banner defaultBanner 320x50 shown at 1", EngineHost.Log);
        // Besides the default banner, the splash shows three native banners and exactly one
        // interstitial.
        Assert.Equal(3, EngineHost.Log.Count(l => l.StartsWith("AdMob: native banner") && l.Contains(" shown")));
        Assert.Single(EngineHost.Log, "AdMob: interstitial shown");
    }

    [Fact]
    public void MenuBackPromptsAndButtonsLeave()
    {
        ToMenu();
        var menu = Object.FindObjectOfType<StartScene>();
        // Back on the menu opens the exit panel, hides the buttons and also shows a Heyzap
        // interstitial.
        Do("back", "wait 0.1");
        Assert.True(menu.exitPanel.activeSelf);
        Assert.False(menu.buttons.activeSelf);
        Assert.Contains("Heyzap: interstitial shown", EngineHost.Log);
        Do("click NO");
        Assert.False(menu.exitPanel.activeSelf);
        Assert.True(menu.buttons.activeSelf);
        Do("click Rate", "click More", "click Play", "wait 0.1");
        // Rate and More each open a store URL, hence the count of 2.
        Assert.Equal(2, EngineHost.Log.Count(l => l.StartsWith("Application.OpenURL https://play.google.com/store/apps/")));
        Assert.Contains("AdMob: native banner Large removed", EngineHost.Log);
        Assert.Contains("AdMob: native banner Medium removed", EngineHost.Log);
        Assert.Equal(2, Application.loadedLevel);

        ToMenu();
        Do("back", "wait 0.1", "click Yes");
        Assert.True(EngineHost.Quit);
    }

    [Fact]
    public void ExitPromptFollowsBackAndNo()
    {
        // Exit.isQuit is static, so it is set first or a value left by an earlier test would carry
        // over.
        Exit.isQuit = false;
        ToMenu();
        var animator = GameObject.Find("Exit").GetComponent<Animator>();
        Do("back", "wait 0.1");
        Assert.True(animator.GetBool("Exit"));
        Do("click Exit No", "wait 0.1");
        Assert.False(animator.GetBool("Exit"));
    }

    [Fact]
    public void TruckSelectionPagesLocksAndSelects()
    {
        ToMenu();
        Do("click Play", "wait 0.1");
        var camera = GameObject.Find("Camera").transform;
        Assert.False(Shown("L"));
        // The camera steps 0, 50, 100, 50, 0. R hides only at 100 and L only at 0.
        foreach (var (button, x) in new[] { ("R", 50f), ("R", 100f), ("L", 50f), ("L", 0f) })
        {
            Do("click " + button, "wait 0.1");
            Assert.Equal(x, camera.position.x);
            Assert.Equal(x != 100, Shown("R"));
            Assert.Equal(x != 0, Shown("L"));
        }
        var select = GameObject.Find("Select").GetComponent<Button>();
        // Pages at x 50 and x 100 start locked, showing 1-10 and 1-15, and Select cannot be
        // pressed.
        Do("click R", "wait 0.1");
        Assert.False(select.interactable);
        Assert.True(Shown("1-10"));
        Do("click R", "wait 0.1");
        Assert.False(select.interactable);
        Assert.True(Shown("1-15"));

        // Saving level 9 as passed unlocks the page at x 50 on return. Selecting it then sets
        // TruckSelection.green and opens the level list.
        PlayerPrefs.SetInt("level 9", 1);
        Do("click L", "wait 0.1");
        Assert.True(select.interactable);
        Assert.False(Shown("1-10"));
        Do("click Select", "wait 0.1");
        Assert.True(TruckSelection.green);
        Assert.Equal(3, Application.loadedLevel);

        ToMenu();
        Do("click Play", "wait 0.1", "back", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelIsClearedAtTheEndpointAndFailedByConeOrClock()
    {
        ToLevel(9);
        // In level 9, eight seconds of gas with a steering sweep after two reach the goal. This
        // freezes time, saves the level and logs one Unity Ads line, and Pause then shows no
        // Paused panel.
        Do(Gas + "8", "wait 2", "touch 312 560 560 312 1", "wait 6");
        Assert.True(Shown("Success"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("level 9"));
        Assert.Single(EngineHost.Log, l => l.StartsWith("Unity Ads:"));
        Do("click Pause", "wait 0.1");
        Assert.False(Shown("Paused"));

        ToLevel(1);
        Do(Gas + "8", "wait 6");
        Assert.True(Shown("Failed"));
        Assert.Equal(0, Time.timeScale);

        ToLevel(1);
        // The clock reads 49 at 4 s (see the countdown test), so it runs out near 53 s. Failed is
        // still absent at 53 s and present by 54.5 s.
        Do("wait 53");
        Assert.False(Shown("Failed"));
        Do("wait 1.5");
        Assert.True(Shown("Failed"));
    }

    [Fact]
    public void LevelButtonsPauseResumeAndLoadTheirScenes()
    {
        ToLevel(1);
        Do("click Pause", "wait 0.1");
        Assert.True(Shown("Panel") && Shown("Paused"));
        Assert.Equal(0, Time.timeScale);
        Do("click Resume", "wait 0.1");
        Assert.False(Shown("Panel") || Shown("Paused"));
        Assert.Equal(1, Time.timeScale);

        // Replay restarts scene 4 and Levels opens scene 3, each with time running again.
        Do(Gas + "5.5", "wait 6", "click Replay", "wait 0.1");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        Do(Gas + "5.5", "wait 6", "click Levels", "wait 0.1");
        Assert.Equal(3, Application.loadedLevel);
        Do("click level 9", "wait 0.1", Gas + "8", "wait 2", "touch 312 560 560 312 1", "wait 6", "click Next", "wait 0.1");
        Assert.Equal(3, Application.loadedLevel);
        // Home goes back to the splash scene, 0, and restores timeScale to 1.
        Do("click level 1", "wait 0.1", "click Pause", "wait 0.1", "click Home", "wait 0.1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CountdownThenClockTurnsRedInTheLastTenSeconds()
    {
        ToLevel(1);
        var clock = GameObject.Find("Clock").GetComponent<Text>();
        // The countdown shows 3 in green, 2 in yellow and 1 in green, one second apart.
        foreach (var (digit, color) in new[] { ("3", Color.green), ("2", Color.yellow), ("1", Color.green) })
        {
            Assert.Equal(digit, Timer.ready.text);
            Assert.Equal(color, Timer.ready.color);
            Do("wait 1");
        }
        Assert.True(Shown("GO"));
        Assert.False(Shown("Ready"));
        Do("wait 1");
        Assert.False(Shown("GO"));
        Assert.Equal("49", clock.text);
        Do("wait 1");
        Assert.Equal("48", clock.text);
        Do("wait 37");
        Assert.False(Shown("Audio"));
        Do("wait 2");
        // At 42 s the clock reads 11 and no warning sound plays. By 44 s it reads 9, the Audio
        // object is shown and the clock is red.
        Assert.True(Shown("Audio"));
        Assert.Equal(Color.red, clock.color);
    }

    [Fact]
    public void ControlsDriveSteerReverseAndBrake()
    {
        var truck = ToLevel(1);
        var control = truck.GetComponent<CarUserControl>();
        // A gas touch begun while paused leaves the truck at z 0, and the accelerator unpressed,
        // one second after resuming.
        Do("click Pause", "wait 0.1", Gas + "3", "wait 1", "click Resume", "wait 1");
        Assert.Equal(0, truck.position.z);
        Assert.False(control.AcceleratorPressed);
        Do("wait 1.5");

        // Gas plus the left-hand sweep moves the truck forward and turns it between 1 and 90
        // degrees. Half a second after the sweep ends, the wheel angle is back to 0.
        Do(Gas + "2", "touch 312 560 560 312 1", "wait 1.2");
        Assert.True(truck.position.z > 0);
        Assert.InRange(truck.eulerAngles.y, 1, 90);
        Do("wait 0.5");
        Assert.Equal(0, control.GetAngle());
        // The loop waits single frames until the angle is within one frame's return step, 750 ×
        // FrameTime, of centre. The angle is then still non-zero, and it is 0 after the frame with
        // the gas tap.
        Do("touch 312 560 560 312 0.5", "wait 0.6");
        while (System.Math.Abs(control.GetAngle()) > 750 * EngineHost.FrameTime) Do("wait 0.0167");
        Assert.NotEqual(0, control.GetAngle());
        Do(Gas + "0.1", "wait 0.0167");
        Assert.Equal(0, control.GetAngle());
        Assert.True(control.AcceleratorPressed);

        // After the gear tap, gas moves the truck backward, to a smaller z.
        Do("wait 4", Gear, "wait 0.5");
        float z = truck.position.z;
        Do(Gas + "1", "wait 1.2");
        Assert.True(truck.position.z < z);

        // While braking, both lights are at intensity 5, and they drop to 2 once the brake is
        // released.
        Do(Brake + "1", "wait 0.5");
        Assert.Equal(5, control.light1.intensity);
        Assert.Equal(5, control.light2.intensity);
        Do("wait 1");
        Assert.Equal(2, control.light1.intensity);
        Assert.Equal(2, control.light2.intensity);

        // A touch that starts on gas or brake and slides away releases both pedals and sets the
        // static v to 0.
        foreach (var slideOff in new[] { "touch 1800 150 1100 300 0.5", "touch 1500 100 1100 300 0.5" })
        {
            Do(slideOff, "wait 0.6");
            Assert.False(control.AcceleratorPressed || control.BrakePressed);
            Assert.Equal(0, CarUserControl.v);
        }
    }

    [Fact]
    public void ReversingToTheTrailerHitchesIt()
    {
        var truck = ToLevel(1);
        var trailer = Object.FindObjectOfType<childmakerb>();
        // Reversing into the trailer brings up the hitch button. Tapping it joins the trailer to
        // the truck with a fixed anchor and hides CUBE1, and the trailer stays kinematic for under
        // two seconds.
        Do(Gear, "wait 0.5", Gas + "0.8", "wait 3");
        Assert.Contains(EngineHost.Drawn, d => d.texture == "button hitch");
        Do("touch 380 700 0.1", "wait 0.2");
        Assert.Same(truck.GetComponent<Rigidbody>(), trailer.c.connectedBody);
        Assert.False(trailer.c.autoConfigureConnectedAnchor);
        Assert.Equal(new Vector3(-0.08003101f, 0.1f, -2.750007f), trailer.c.connectedAnchor);
        Assert.False(Shown("CUBE1"));
        Assert.True(trailer.GetComponent<Rigidbody>().isKinematic);
        Do("wait 2");
        Assert.False(trailer.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void DrivingIntoTheLoadCouplesIt()
    {
        var truck = ToLevel(1);
        var load = Object.FindObjectOfType<childmaker>();
        // Driving forward while sweeping left couples the load to the truck and makes the load the
        // truck's parent.
        Do(Gas + "2", "touch 312 560 100 312 1", "wait 2");
        Assert.Same(truck.GetComponent<Rigidbody>(), load.c.connectedBody);
        Assert.Same(load.transform, truck.parent);
    }
}
