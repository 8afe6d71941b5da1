/*
 * Plays each job of the example through Play's helpers. Start begins a fresh run in test mode, and
 * Run feeds it command lists: wait seconds, press a panel method, key, or drive with steering,
 * throttle and seconds. Run returns only the console output those commands printed, such as ads,
 * sounds and opened pages, while Screen reads the current scene as text. Later Run calls in a test
 * continue the same run. A TempPrefs file carries PlayerPrefs from one Start to the next, and null
 * keeps them in memory for that run only.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played from the example as a player would.
/// </summary>
public class Jobs : Play
{
    [Fact]
    public void SplashOpensTheMainMenu()
    {
        // The assertions below show that test mode clears the splash within 1.2 s. The Start
        // button stays locked while the menu animates and is clickable 4.2 s in.
        Start(false, null);
        Assert.Contains("publisher splash", Screen);
        Assert.Contains("ad: banner requested", Run(Do("wait 1.2")));
        Assert.DoesNotContain("publisher splash", Screen);
        Assert.Contains("Start [locked]", Screen);
        Run(Do("wait 3"));
        Assert.Contains("Start [clickable]", Screen);
        Assert.False(MenuManager.Instance.isAnimating);
    }

    [Fact]
    public void StartOpensCarSelectionAndQuitComesBackWithoutSplash()
    {
        Assert.Contains("ad: interstitial requested", Start(false, null, ToCars));
        // Without a prefs file the player has 50 coins, the sum the later money tests count from.
        Assert.Contains("coins \"50\"", Screen);
        Assert.Contains("OK [clickable]", Screen);
        Run(Do("press CarPanel.OnBack", "press MenuPanel.OnQuit", "wait 0.1"));
        Assert.Contains("car selection", Screen);
        Assert.DoesNotContain("publisher splash", Screen);
    }

    [Fact]
    public void NextAndPreviousWrapThroughTheVehicles()
    {
        // The list begins on the owned yellow, which has no Buy button. Next gives red at 70, two
        // Previous presses go to yellow and then wrap to blue at 90, and Next from blue wraps back
        // to yellow.
        Start(false, null, ToCars, Do("press CarPanel.OnNext"));
        Assert.Contains("showroom red", Screen);
        Assert.Contains("price \"70\"", Screen);
        Run(Do("press CarPanel.OnPrevious", "press CarPanel.OnPrevious"));
        Assert.Contains("showroom blue", Screen);
        Assert.Contains("price \"90\"", Screen);
        Run(Do("press CarPanel.OnNext"));
        Assert.Contains("showroom yellow", Screen);
        Assert.DoesNotContain("Buy", Screen);
    }

    [Fact]
    public void BuyingSpendsSavedCoinsOrShowsTheNoMoneyPopup()
    {
        string prefs = TempPrefs("money=80");
        // 80 coins less red's 70 leaves 10. Blue's 90 is then more than that, so its Buy opens the
        // popup and requests a rewarded ad.
        Start(false, prefs, ToCars, Do("press CarPanel.OnNext", "press CarPanel.OnBuy"));
        Assert.Contains("coins \"10\"", Screen);
        Assert.DoesNotContain("Buy", Screen);
        Assert.Contains("ad: rewarded requested", Run(Do("press CarPanel.OnNext", "press CarPanel.OnBuy")));
        Assert.Contains("no money popup", Screen);

        // A new run from the same file still shows 10 coins and red as owned, so both the spend
        // and the purchase were saved.
        Start(false, prefs, ToCars, Do("press CarPanel.OnNext"));
        Assert.Contains("coins \"10\"", Screen);
        Assert.DoesNotContain("Buy", Screen);
    }

    [Fact]
    public void AcceptOpensStageSelectionUpToTheSavedStage()
    {
        // An unbought red keeps Accept on car selection; the owned yellow opens stages, where a
        // saved 1 leaves Stage 2 clickable.
        Start(false, TempPrefs("stage=1"), ToCars, Do("press CarPanel.OnNext", "press CarPanel.OnAccept"));
        Assert.Contains("car selection", Screen);
        Run(Do("press CarPanel.OnPrevious", "press CarPanel.OnAccept", "wait 4"));
        Assert.Contains("Stage 2 [clickable]", Screen);
        Assert.Contains("Stage 3 [locked]", Screen);
    }

    [Fact]
    public void BackStepsBackUnlessAnimatingAndAPopupTakesTheFirstPress()
    {
        // An Escape pressed right after Accept, while the panel still animates, is ignored.
        Start(false, null, ToCars, Do("press CarPanel.OnAccept", "key Escape"));
        Assert.Contains("stage selection", Screen);
        Run(Do("wait 4", "key Escape"));
        Assert.Contains("car selection", Screen);
        // With 50 coins red can't be bought, so the popup opens; the first Escape only closes it.
        Run(Do("wait 1.5", "press CarPanel.OnNext", "press CarPanel.OnBuy", "key Escape"));
        Assert.Contains("car selection", Screen);
        Run(Do("key Escape"));
        Assert.Contains("main menu", Screen);
    }

    [Fact]
    public void SelectingAStageLoadsItWithTheSelectedVehicleInACinematic()
    {
        Start(false, TempPrefs("money=100"), ToCars, Do("press CarPanel.OnNext", "press CarPanel.OnBuy", "press CarPanel.OnAccept", "wait 4", "press StagePanel.OnStage 0", "wait 0.5"));
        Assert.Contains("loading bar", Screen);
        Run(Do("wait 1", "drive 0 1 1"));
        Assert.Contains("scene 1 (stage 1)", Screen);
        Assert.Contains("vehicle body at (0, 0, 0) heading 0 scale 1.00 red paint", Screen);
        Assert.Contains("cinematic camera", Screen);
    }

    [Fact]
    public void TheVehicleFollowsTheAxes()
    {
        // The stub car moves maxSpeed 10 units a second along a heading-0 forward of (0, 0, 1), so
        // one second gives z 10. Full steering turns it turnSpeed 90 degrees a second without
        // moving it.
        Start(true, null, Do("wait 3.1", "drive 0 1 1"));
        Assert.Contains("vehicle body at (0, 0, 10) heading 0", Screen);
        Run(Do("drive 1 0 1"));
        Assert.Contains("vehicle body at (0, 0, 10) heading 90", Screen);
    }

    [Fact]
    public void StayingThreeSecondsInTheMarkerRevealsTheJob()
    {
        // A 2 s drive ends on the marker at z 20. After 2.4 s it is green with the job hidden, and
        // by 2.9 s the truck load replaces it.
        Start(true, null, Do("wait 3"));
        Assert.Contains("arrow mesh at (0, 0.2, 0) heading 354", Screen);
        Run(Do("drive 0 1 2", "wait 2.4"));
        Assert.Contains("parking marker at (0, 0, 20) colour (0, 1, 0)", Screen);
        Assert.DoesNotContain("arrow mesh", Screen);
        Assert.DoesNotContain("truck load", Screen);
        Run(Do("wait 0.5"));
        Assert.Contains("truck load", Screen);
        Assert.DoesNotContain("parking marker", Screen);
    }

    [Fact]
    public void TheArmMovesAndAScoopGoesFromThePileToTheTruck()
    {
        Start(true, null, ToMarker);
        Assert.Contains("action fill 1.00 sprite pick", Screen);
        Assert.Contains("sound: arm motor (looping)", Run(Do("press ExcavatorPanel.OnRightDown", "wait 1")));
        Assert.Contains("sound stopped: arm motor", Run(Do("press ExcavatorPanel.OnKeyUp", "wait 1")));
        Assert.Contains("arm at (0, 0, 20) heading 45", Screen);
        // Each scoop moves a third: the pile goes from 1 to 0.67 into the bucket, and the release
        // takes the truck from 0 to 0.33.
        Assert.Contains("sound: pick sand", Run(Do("press ExcavatorPanel.OnPick", "wait 0.2")));
        Assert.Contains("dirt at (-2, 0, 20) heading 0 scale 0.67", Screen);
        Assert.Contains("bucket dirt", Screen);
        Assert.Contains("sprite release", Screen);
        Assert.Contains("sound: drop sand", Run(Do("press ExcavatorPanel.OnRelease", "wait 0.2")));
        Assert.Contains("truck load at (2, 0, 20) heading 0 scale 0.33", Screen);
        Assert.Contains("dirt fill fill 0.67", Screen);
        Assert.DoesNotContain("bucket dirt", Screen);
    }

    [Fact]
    public void TheThirdDropFinishesTheTruckPaysAndTheCoinsHudFollows()
    {
        // LoadTruck's three scoops finish the truck, and the extra pick and release still leave
        // the scales at 0.00 and 1.00.
        Start(true, null, ToMarker, LoadTruck, Do("press ExcavatorPanel.OnPick", "wait 0.1", "press ExcavatorPanel.OnRelease", "wait 0.1"));
        Assert.Contains("dirt at (-2, 0, 20) heading 0 scale 0.00", Screen);
        Assert.Matches("truck load at .* scale 1.00", Screen);
        Assert.Contains("dirt fill fill 0.00", Screen);
        Assert.Contains("cinematic camera", Screen);
        Run(Do("wait 7"));
        Assert.Contains("trucks \"1 / 2\"", Screen);
        Assert.Contains("parking marker at (0, 0, 40)", Screen);
        Assert.DoesNotContain("truck load", Screen);
        int coins = PlayerManager.Instance.CurrentMoney;
        // From 50 coins this range puts the job's pay between 20 and 40, and the same sum must be
        // shown and saved.
        Assert.InRange(coins, 70, 90);
        Assert.Contains($"coin count \"{coins}\"", Screen);
        Assert.Equal(coins, PlayerPrefs.GetInt(Constants.MoneyKey, 0));
        // Over 120 s left after this much play means the job added time; by AddTime's rule 100 s
        // would become 100 + 50 + 10 = 160.
        Assert.True(TimeManager.Instance.currentTime > 120);
    }

    [Fact]
    public void TheLastTruckCompletesTheStageAndNextUnlocksTheNextStage()
    {
        string prefs = TempPrefs();
        Start(true, prefs, ToMarker, LoadTruck, Do("wait 7", "drive 0 1 2", "wait 3.1"), LoadTruck, Do("wait 7"));
        Assert.Contains("rate us", Screen);
        Assert.Contains("open url: http://play.google.com/store/apps/details?id=", Run(Do("press RatePanel.OnRate")));
        Assert.Contains("stage complete", Screen);
        Run(Do("press CompletePanel.OnNext", "wait 5"));
        Assert.Contains("scene 1 (stage 2)", Screen);

        Start(false, prefs, ToCars, Do("press CarPanel.OnAccept", "wait 4"));
        Assert.Contains("Stage 2 [clickable]", Screen);
    }

    [Fact]
    public void TheClockRunsOutIntoGameOverAndRetryReloads()
    {
        Start(true, null);
        Application.targetFrameRate = 100;
        // 120 − 1.5 = 118.5 s shows as 01:58, and 2 s after Retry the reloaded clock reads 01:59
        // again.
        Run(Do("wait 1.5"));
        Assert.Contains("time left \"01:58\"", Screen);
        Assert.Contains("ad: interstitial requested", Run(Do("wait 120")));
        Assert.Contains("game over", Screen);
        Run(Do("press GameOverPanel.OnRetry", "wait 2"));
        Assert.Contains("time left \"01:59\"", Screen);
        Assert.DoesNotContain("game over", Screen);
    }

    [Fact]
    public void TheCameraButtonCyclesThePresets()
    {
        Start(true, null, Do("press CameraPanel.OnCamera"));
        Assert.Contains("main camera at (0, 5, -8) angle (25, 0, 0)", Screen);
        Run(Do("press CameraPanel.OnCamera", "press CameraPanel.OnCamera"));
        Assert.Contains("main camera at (0, 3, -6) angle (15, 0, 0)", Screen);
    }

    [Fact]
    public void PauseHoldsTheClockUntilResumeAndExitGoesToCarSelection()
    {
        // While paused, 5 s pass and the display stays at 01:58; one second after Resume it reads
        // 01:57.
        Start(true, null, Do("wait 1.5", "press CameraPanel.OnPause", "wait 5"));
        Assert.Contains("paused", Screen);
        Assert.Contains("01:58", Screen);
        Run(Do("press PausePanel.OnResume", "wait 1"));
        Assert.DoesNotContain("paused", Screen);
        Assert.Contains("01:57", Screen);
        Run(Do("press CameraPanel.OnPause", "press PausePanel.OnExit", "wait 0.1"));
        Assert.Contains("car selection", Screen);
    }

    [Fact]
    public void LoadingExitLoadsTheMenuThenRaisesExit()
    {
        Start(true, null, Do("wait 0.1"));
        bool raised = false;
        GameManager.Instance.exit += () => raised = true;
        Run(Do("press LoadingPanel.LoadingExit", "wait 0.1"));
        Assert.Contains("loading bar", Screen);
        Run(Do("wait 1"));
        Assert.Contains("scene 0", Screen);
        Assert.True(raised);
    }

    [Fact]
    public void WithoutTestModeTheSplashTakesItsFullTime()
    {
        // With test mode off the splash is still up after 5 s, and the main menu is shown by 10.5
        // s.
        Player.Start(false, false, null);
        Run(Do("wait 5"));
        Assert.Contains("publisher splash", Screen);
        Run(Do("wait 5.5"));
        Assert.Contains("main menu", Screen);
    }
}
