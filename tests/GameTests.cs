/*
 * Plays the game's scenes end to end: each test starts at the start menu, sends the UI object the
 * handler a button would call, lets game time pass through Host, and checks panel positions, label
 * texts, fill bars, sounds, saved coins and the loaded level. The tests share static state (Host,
 * Player, SoundManager, PlayerPrefs), so parallel runs are disabled for the assembly and the
 * constructor resets that state before each test. Race is the shared path into a running race.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, through the example's levels loaded with Application.LoadLevel as the game does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Sound is turned back on because a test that switches it off would otherwise leave it off for
    /// the next one; the frame runs before the first assertion, which already expects the start
    /// music to be playing.
    /// </summary>
    public GameTests()
    {
        Host.Reset();
        SoundManager.isSoundPlay = true;
        Levels.Register();
        Application.LoadLevel(0);
        Host.Frame();
    }

    private static void Send(string handler)
    {
        GameObject.Find("UI").SendMessage(handler);
        Host.Frame();
    }

    private static string Text(GameObject label)
    {
        return label.GetComponent<TextLabel>().text;
    }

    private static float Fill(GameObject bar)
    {
        return bar.GetComponent<FillBar>().fillValue;
    }

    private static float X(GameObject panel)
    {
        return panel.transform.localPosition.x;
    }

    /// <summary>From the start menu through car selection to a race that runs.</summary>
    private static MainGameUI Race()
    {
        // The first click leaves the start menu for car selection and the second starts the race;
        // 4.1 seconds covers the four one-second countdown labels with a little to spare.
        Send("onPlayClick");
        Send("onPlayClick");
        Host.Wait(4.1f);
        return MainGameUI.instance;
    }

    [Fact]
    public void StartMenuPlaysMusicSlidesTheRankingAndAsksBeforeQuitting()
    {
        StartUI ui = GameObject.Find("UI").GetComponent<StartUI>();
        Assert.True(SoundManager.sources[SoundManager.START].isPlaying);
        Send("onScoreClick");
        Host.Wait(0.6f);
        // After 0.6 seconds the ranking has slid in to x 0 and pushed the welcome panel one screen
        // width, 480, to the left.
        Assert.Equal(0, X(ui.rankPanel));
        Assert.Equal(-480, X(ui.welcomePanel));
        Send("onRankBackClick");
        Host.Wait(0.3f);
        // Halfway back the ranking is still active; it switches off only once its slide ends.
        Assert.True(ui.rankPanel.activeInHierarchy);
        Host.Wait(0.3f);
        Assert.False(ui.rankPanel.activeInHierarchy);
        Assert.Equal(0, X(ui.welcomePanel));
        Send("showConfirmExit");
        Assert.True(ui.exitConfirmPanel.activeInHierarchy);
        Send("onCancelBtnClick");
        Assert.False(ui.exitConfirmPanel.activeInHierarchy);
        Assert.False(Host.quit);
        Send("onExitClick");
        Assert.True(Host.quit);
        // Reset by hand so that the rate button's own quit can be seen.
        Host.quit = false;
        Send("onRateBtnClick");
        Assert.True(Host.quit);
        Send("onPlayClick");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BothRankingsShowTheBestFiveRacesBestFirstAndTheLastScore()
    {
        MainGameUI race = Race();
        // Six races end with these scores; sorted high to low, the five best are 300, 200, 120, 80
        // and 50, and 10 is left out.
        foreach (int score in new[] { 120, 300, 50, 10, 80, 200 })
        {
            Player.score = score;
            Send("gameOver");
            Send("onAgainClick");
            Host.Wait(4);
        }
        string[] best = { "300", "200", "120", "80", "50" };
        // This last race ends at score 0, because onAgainClick restarts the score at zero; 0 is
        // below all five, so it only shows as the last score.
        Send("gameOver");
        Send("onScoreClick");
        TopUI raceTop = race.rankListPanel.GetComponent<TopUI>();
        Assert.Equal(best, System.Array.ConvertAll(raceTop.labels, Text));
        Assert.Equal("0", Text(raceTop.lastLabel));
        Send("onMainClick");
        Send("onScoreClick");
        // The start menu's ranking must list the same five, so the ranking outlasts the level
        // change.
        TopUI menuTop = GameObject.Find("UI").GetComponent<StartUI>().rankPanel.GetComponent<TopUI>();
        Assert.Equal(best, System.Array.ConvertAll(menuTop.labels, Text));
        Assert.Equal("0", Text(menuTop.lastLabel));
    }

    [Fact]
    public void CarSelectionShowsTheSelectedCarStopsAtTheEndsAndLeaves()
    {
        Send("onPlayClick");
        SelectCarUI ui = SelectCarUI.instance;
        Assert.True(SoundManager.sources[SoundManager.SELECT].isPlaying);
        Assert.False(SoundManager.sources[SoundManager.START].isPlaying);
        Send("onPrevClick");
        // One press of prev selects index 1, which shows as owned: the price reads OWNED and Play
        // is shown in place of Buy.
        Assert.Equal(1, Carshower.selecetIndex);
        Assert.Equal("OWNED", Text(ui.Price_label));
        Assert.True(ui.Play_Button.activeInHierarchy);
        Assert.False(ui.Buy_Button.activeInHierarchy);
        Assert.False(ui.locks[0].activeInHierarchy);
        Assert.True(ui.locks[1].activeInHierarchy);
        Assert.Equal(0.4f, Fill(ui.ACC_label), 3);
        Send("onNextClick");
        Host.Wait(0.6f);
        Assert.Equal("COIN: 500", Text(ui.Price_label));
        Assert.Equal(0.6f, Fill(ui.ACC_label), 3);
        Assert.True(ui.Buy_Button.activeInHierarchy);
        Assert.False(ui.Play_Button.activeInHierarchy);
        Assert.True(ui.Points[1].activeInHierarchy);
        Assert.False(ui.Points[0].activeInHierarchy);
        // The next car is not owned, so its lock overlay is fully opaque; after a purchase the buy
        // test expects alpha 0.
        Assert.Equal(1, GameObject.Find("LockMC").guiTexture.color.a);
        // The car row has moved one screen width, 480, to the left to show the next car.
        Assert.Equal(-480, X(Carshower.instance().gameObject));
        // More presses than there are cars left; the index holds at 5.
        for (int i = 0; i < 5; i++)
            Send("onNextClick");
        Assert.Equal(5, Carshower.selecetIndex);
        Send("onBackClick");
        // Back returns to the start menu, level 0; two play presses then reach the race, level 2.
        Assert.Equal(0, Application.loadedLevel);
        Send("onPlayClick");
        Send("onPlayClick");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void BuyingOwnsTheCarAndTakesItsPriceOnlyWhenTheCoinsCoverIt()
    {
        // 700 coins are enough for the 500 car but not for the 1200 one.
        PlayerPrefs.SetInt("coins", 700);
        Send("onPlayClick");
        SelectCarUI ui = SelectCarUI.instance;
        Send("onNextClick");
        Send("onNextClick");
        // Trying to buy the 1200 car with 700 coins changes nothing.
        Send("onBuyClick");
        Assert.Equal(700, PlayerPrefs.GetInt("coins"));
        Assert.Equal("COIN: 1200", Text(ui.Price_label));
        Send("onPrevClick");
        Send("onBuyClick");
        Host.Wait(0.6f);
        // 700 − 500 leaves 200, which is both saved and shown.
        Assert.Equal(200, PlayerPrefs.GetInt("coins"));
        Assert.Equal("200", Text(ui.CoinNum_label));
        Assert.Equal("OWNED", Text(ui.Price_label));
        Assert.True(ui.Play_Button.activeInHierarchy);
        Assert.False(ui.locks[1].activeInHierarchy);
        Assert.Equal(0, GameObject.Find("LockMC").guiTexture.color.a);
    }

    [Fact]
    public void RaceCountsDownThreeTwoOneGoWithAFullLifeBarThenRuns()
    {
        Send("onPlayClick");
        Send("onPlayClick");
        MainGameUI ui = MainGameUI.instance;
        ReadyUI ready = ui.readyPanel.GetComponent<ReadyUI>();
        Assert.True(SoundManager.sources[SoundManager.SOUND321].isPlaying);
        Assert.Equal(0.999f, Fill(ui.life_Fill), 3);
        // Each of 3, 2, 1 and GO is shown for one second while the state stays Ready; after the
        // fourth second the race switches to Normal.
        foreach (GameObject label in new[] { ready.label3, ready.label2, ready.label1, ready.labelGO })
        {
            Assert.True(label.activeInHierarchy);
            Assert.Equal(Constant.State_Ready, Player.gameState);
            Host.Wait(1);
        }
        Assert.Equal(Constant.State_Normal, Player.gameState);
        Assert.False(ui.readyPanel.activeInHierarchy);
        Assert.True(ui.mainGamePanel.activeInHierarchy);
    }

    [Fact]
    public void DashboardShowsTheRaceTheTouchHintAndTheHurtScreen()
    {
        MainGameUI ui = Race();
        Assert.True(ui.touchTips.activeInHierarchy);
        Player.score = 1234;
        Player.distance = 560;
        Player.coins = 7;
        Player.ratio = 1.6f;
        Player.invincible = true;
        Player.life = 2;
        Player.getHurt = true;
        // The touch hides the hint, and the two seconds of waiting show as time 2 on the
        // dashboard.
        Host.Touch();
        Host.Wait(2);
        Assert.False(ui.touchTips.activeInHierarchy);
        Assert.True(ui.hurtScreen.activeInHierarchy);
        Assert.Equal("1234", Text(ui.score_label));
        Assert.Equal("2", Text(ui.time_label));
        Assert.Equal("560", Text(ui.dis_label));
        Assert.Equal("x7", Text(ui.coin_label));
        // A ratio of 1.6 reads as speed 160, a factor of 100.
        Assert.Equal("160", Text(ui.speed_label));
        Assert.Equal(0.5f, Fill(ui.left_Fill), 3);
        Assert.Equal(-75, ui.arrow.transform.localEulerAngles.z, 3);
        // At three decimal places the fill must round to 0.666, not to 0.667 as two thirds would,
        // the same rounding down as the 0.999 of a full bar.
        Assert.Equal(0.666f, Fill(ui.life_Fill), 3);
        Player.getHurt = false;
        // The hurt screen follows getHurt frame by frame: clearing the flag and running one frame
        // hides it.
        Host.Frame();
        Assert.False(ui.hurtScreen.activeInHierarchy);
    }

    [Fact]
    public void PauseResumeEscAndTheRankingFromPause()
    {
        MainGameUI ui = Race();
        Send("onPauseClick");
        Assert.Equal(Constant.State_Pause, Player.gameState);
        Assert.True(ui.pausePanel.activeInHierarchy);
        // The pause panel sits at x 0; the ranking then slides it out to −480 and back, as on the
        // start menu.
        Assert.Equal(0, X(ui.pausePanel));
        Send("onScoreClick");
        Host.Wait(0.6f);
        Assert.Equal(0, X(ui.rankListPanel));
        Assert.Equal(-480, X(ui.pausePanel));
        Send("onRankBackClick");
        Host.Wait(0.6f);
        Assert.False(ui.rankListPanel.activeInHierarchy);
        Assert.Equal(0, X(ui.pausePanel));
        Send("onResumeClick");
        Assert.Equal(Constant.State_Normal, Player.gameState);
        Assert.False(ui.pausePanel.activeInHierarchy);
        // Esc toggles: the first press pauses and the second resumes.
        Send("onEscClick");
        Assert.Equal(Constant.State_Pause, Player.gameState);
        Send("onEscClick");
        Assert.Equal(Constant.State_Normal, Player.gameState);
    }

    [Fact]
    public void GameOverShowsTheRaceItsRankingAndAgainCountsDownAnew()
    {
        MainGameUI ui = Race();
        // Three seconds into the race, which shows as time 3 on the game-over panel.
        Host.Wait(3);
        Player.score = 900;
        Player.distance = 420;
        Player.coins = 12;
        Send("gameOver");
        GameOverUI over = ui.gameOverPanel.GetComponent<GameOverUI>();
        Assert.Equal(0, X(ui.gameOverPanel));
        Assert.Equal("900", Text(over.score_label));
        // 900 is also the high score, since it is the only race so far.
        Assert.Equal("900", Text(over.hScore_label));
        Assert.Equal("420", Text(over.dis_label));
        Assert.Equal("3", Text(over.time_label));
        Assert.Equal("12", Text(over.coin_label));
        Send("onScoreClick");
        Host.Wait(0.6f);
        Assert.Equal(-480, X(ui.gameOverPanel));
        Send("onRankBackClick");
        Host.Wait(0.6f);
        Assert.Equal(0, X(ui.gameOverPanel));
        Assert.False(ui.rankListPanel.activeInHierarchy);
        Send("onAgainClick");
        Assert.False(ui.gameOverPanel.activeInHierarchy);
        Assert.True(ui.readyPanel.activeInHierarchy);
        Assert.Equal(Constant.State_Ready, Player.gameState);
        // Again starts a new countdown with the score back at 0; four seconds later the race runs.
        Assert.Equal(0, Player.getCurScore());
        Host.Wait(4);
        Assert.Equal(Constant.State_Normal, Player.gameState);
    }

    [Fact]
    public void SelectAndMainSaveTheRacesCoinsAndLeave()
    {
        Race();
        // These 40 race coins are added to the saved coins, here 0, when leaving by Select.
        Player.coins = 40;
        Send("onSelectClick");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("40", Text(SelectCarUI.instance.CoinNum_label));
        Send("onPlayClick");
        Host.Wait(4);
        Player.coins = 10;
        // Leaving by Main adds this race's 10: 40 + 10 = 50 saved.
        Send("onMainClick");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void SoundSwitchStopsAllSoundAndKeepsTheCountdownSilent()
    {
        Race();
        Send("onSoundClick");
        Assert.False(SoundManager.isSoundPlay);
        // Switching sound off stops every source at once, music included.
        Assert.DoesNotContain(SoundManager.sources, s => s.isPlaying);
        Player.score = 1;
        Send("gameOver");
        Send("onAgainClick");
        // With sound off, the countdown that Again starts stays silent.
        Assert.False(SoundManager.sources[SoundManager.SOUND321].isPlaying);
        Send("onSoundClick");
        Assert.True(SoundManager.isSoundPlay);
    }

    [Fact]
    public void PowerUpIconsShowForTenSecondsAndTheScoreTipStandsAtTheHitPoint()
    {
        MainGameUI ui = Race();
        Send("getInvisible");
        Assert.True(Player.powerup_invisible);
        Assert.True(ui.itemIcon1.activeInHierarchy);
        // A second power-up replaces the first icon instead of adding another.
        Send("getMegnet");
        Assert.False(ui.itemIcon1.activeInHierarchy);
        Assert.True(ui.itemIcon2.activeInHierarchy);
        Assert.False(SoundManager.sources[SoundManager.DIDI].isPlaying);
        // At 9.8 seconds the icon is still up and the DIDI sound plays; by 10 seconds the icon is
        // gone.
        Host.Wait(9.8f);
        Assert.True(ui.itemIcon2.activeInHierarchy);
        Assert.True(SoundManager.sources[SoundManager.DIDI].isPlaying);
        Host.Wait(0.2f);
        Assert.False(ui.itemIcon2.activeInHierarchy);
        // A hit at screen point (300, 500) puts an instantiated score tip, named with Unity's
        // (Clone) suffix, on the dashboard at (60, 110) with scale 32.
        ui.getHitScore(new Vector3(300, 500, 0));
        Transform tip = ui.mainGamePanel.transform.Cast<Transform>().Single(t => t.gameObject.name == "addScoreTip(Clone)");
        Assert.Equal(new Vector3(60, 110, 0), tip.localPosition);
        Assert.Equal(new Vector3(32, 32, 1), tip.localScale);
    }
}
