using System;
using System.IO;
using System.Linq;
using OneSignalPush;
using UnityEngine;
using Xunit;

public class GameTests
{
    static UIManager ui => UIManager.instance;
    static GameManager game => GameManager.instance;
    static Player me => game.players[0];
    static AIPlayer ai => (AIPlayer)game.players[1];

    // The start's scene less its pickups and, unless asked for, its AI players, run to its first frame.
    static void Start(bool opponents = false)
    {
        Game.Build();
        Engine.objects.Where(o => o.GetComponent<Pickup>() != null || (!opponents && o.tag == "AIPlayer")).ToList().ForEach(o => o.SetActive(false));
        Run("wait 0.02");
    }

    static void Run(params string[] commands) => Array.ForEach(commands, Game.Command);

    static void Round(bool opponents = false)
    {
        Start(opponents);
        Run("play", "wait 3");
    }

    static void Touch(GameObject other)
    {
        other.SetActive(true);
        other.transform.position = me.transform.position;
        Run("wait 0.02");
    }

    [Fact]
    public void TheStartSetsUpPushShowsANewNameOnTheCircleAndAUsageLineForABadCommand()
    {
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader("name Ann Lee\njump\nwait x\n"));
        Console.SetOut(output);
        Game.Main();
        Assert.True(OneSignal.appId == "YOUR_ONESIGNAL_APP_ID" && OneSignal.notificationOpened != null);
        Assert.Equal(OneSignal.OSInFocusDisplayOption.Notification, OneSignal.inFocusDisplayType);
        Assert.Contains("\nAnn Lee  score ", output.ToString());
        Assert.Equal(2, output.ToString().Split('\n').Count(line => line.StartsWith("commands:")));
    }

    [Fact]
    public void TheCountdownShowsThreeTwoOneAndBeginsTheRound()
    {
        Start();
        foreach (string shown in new[] { "3", "2", "1" })
        {
            Run(shown == "3" ? "play" : "wait 1");
            Assert.True(ui.remainingSecondsText.text == shown && ui.beforeStartPanel.activeSelf && game.gameState == GameStates.NOTPLAYING);
        }
        Run("wait 1");
        Assert.True(ui.inGameMenuPanel.activeSelf && !ui.beforeStartPanel.activeSelf && game.gameState == GameStates.INGAME);
    }

    [Fact]
    public void ADraggedCircleMovesAsDraggedStopsOnReleaseStaysInTheMapAndIsFollowed()
    {
        Round();
        Run("press 400 300");
        Vector3 pressed = me.transform.position;
        Run("drag 400 350", "wait 1");
        Assert.True(me.transform.position.x == pressed.x && me.transform.position.z > pressed.z + 4);
        Run("release");
        Vector3 released = me.transform.position;
        Run("wait 1");
        Assert.Equal(released, me.transform.position);
        Run("press 400 300", "drag 300 300", "wait 5");
        Assert.Equal(game.mapDimensionMinX, me.transform.position.x);
        Assert.Equal(new Vector3(me.transform.position.x, 15, me.transform.position.z - 13.6f), Camera.main.transform.position);
    }

    [Fact]
    public void TheSessionShowsTimeAndKillsEndsOnTheTableSortedBestFirstAndContinueBringsTheMenuBackWithScoresAtZeroAndOneAd()
    {
        Round();
        game.sessionKillCount = 3;
        Run("wait 1");
        Assert.Equal("00:59 Kill : 3", ui.sessionRemainingTimeText.text + " " + ui.sessionKillCountText.text);
        Run("wait 54");
        Assert.True(ui.lastSecondsShowImage.activeSelf && ui.lastSecondsText.text == "00:05");
        me.score = 4;
        game.players[2].score = 7;
        Run("wait 6");
        Assert.True(ui.timeoutPanel.activeSelf && game.gameState == GameStates.NOTPLAYING);
        Assert.Equal("Bo 7 You 4 Ava Fay 0", string.Join(" ", new[] { ui.timeoutPanel_1_name, ui.timeoutPanel_1_score, ui.timeoutPanel_2_name,
            ui.timeoutPanel_2_score, ui.timeoutPanel_3_name, ui.timeoutPanel_7_name, ui.timeoutPanel_7_score }.Select(t => t.text)));
        Run("continue");
        Assert.True(ui.mainMenuPanel.activeSelf && !ui.timeoutPanel.activeSelf && AdManager.instance.adsShown == 1);
        Assert.All(game.players, player => Assert.Equal(0, player.score));
    }

    [Fact]
    public void AIPlayersWanderInsideTheMap()
    {
        Round(true);
        Vector3 before = ai.transform.position;
        Run("wait 30");
        Assert.NotEqual(before, ai.transform.position);
        Assert.All(game.players, p => Assert.True(Math.Abs(p.transform.position.x) <= 20 && Math.Abs(p.transform.position.z) <= 20));
    }

    [Fact]
    public void ThePlayerEatsAnAIPlayerOfEqualScoreForTwo()
    {
        Round();
        me.score = ai.score = 3;
        Touch(ai.gameObject);
        Assert.True(me.score == 5 && ui.scoretext.text == "Score: 5" && game.sessionKillCount == 1 && ai.score == 0 && ai.transform.localScale.x == 150);
        Assert.NotEqual(me.transform.position, ai.transform.position);
    }

    [Fact]
    public void AHigherAIPlayerEndsTheRoundAndItsTimerAndTheNextPlayBeginsANewOne()
    {
        Round();
        me.score = 3;
        ai.score = 4;
        Touch(ai.gameObject);
        Assert.True(game.sessionKillCount == 0 && game.gameState == GameStates.NOTPLAYING && ui.mainMenuPanel.activeSelf);
        Run("wait 61");
        Assert.False(ui.timeoutPanel.activeSelf);
        Touch(ai.gameObject);
        Run("play", "wait 3");
        Assert.True(game.gameState == GameStates.INGAME && me.score == 0);
    }

    [Fact]
    public void APickupGivesOnePointAShortLabelAndALargerCircle()
    {
        Round();
        GameObject pickup = Engine.objects.First(o => o.GetComponent<Pickup>() != null);
        Touch(pickup);
        Assert.True(me.score == 1 && ui.scoretext.text == "Score: 1" && me.transform.localScale.x == 165);
        Assert.NotEqual(me.transform.position, pickup.transform.position);
        Run("wait 0.4");
        Assert.Equal("+1", me.scoreAnimText.text);
        Run("wait 0.2");
        Assert.Equal("", me.scoreAnimText.text);
    }
}
