/*
 * Runs the example game end to end under xUnit: each test feeds typed lines to Game.Run and checks
 * the printed text for scenes, sounds, Look listings and saved values. xUnit builds a new
 * GameTests for every test, so the constructor points PlayerPrefs at a fresh empty temp file each
 * time, and several Play calls in one test share that save. Parallel runs are turned off because
 * Engine, the PlayerPrefs path variable and Physics2D.gravity are all process-wide. Save seeds
 * progress before a run, and At pulls the ball's coordinates out of a Look line.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays typed lines through the example's loop, with its own save file.
/// </summary>
public class GameTests
{
    /// <summary>
    /// One frame runs with Space held, then stage 1 is clicked, then 51 frames run. The load comes
    /// after 50 frames (50 × 0.02 s = 1 s), and the 51st frame is the stage's first.
    /// </summary>
    const string ToStage1 = "1 Space\nclick OnClickToStage1\n51\n";
    /// <summary>
    /// Stage 4 must be unlocked first, so tests call Save(4) before using this.
    /// </summary>
    const string ToEnding = "1 Space\nclick OnClickToStage4\n51\ntouch Finish4\nclick ButtonToEnding\n";
    /// <summary>
    /// An empty file reads as no keys, so every GetInt and GetFloat starts at 0.
    /// </summary>
    public GameTests() => Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());

    string Play(string lines)
    {
        var output = new StringWriter();
        Game.Run(new StringReader(lines), output);
        return output.ToString();
    }

    void Save(int stageClear, params float[] bestTimes)
    {
        PlayerPrefs.SetInt("SaveStageClear", stageClear);
        for (int i = 0; i < bestTimes.Length; i++) PlayerPrefs.SetFloat("SaveBestTime" + (i + 1), bestTimes[i]);
    }

    /// <summary>
    /// Groups 1 and 2 are the x and y of the first "Player at" line. For example, axis 1 of "Player
    /// at (59.00, -19.80, 0.00)" is 59.00.
    /// </summary>
    static float At(string output, int axis) => float.Parse(Regex.Match(output, @"Player at \(([-\d.]+), ([-\d.]+)").Groups[axis].Value);

    [Fact]
    public void TitleShowsUnlockedStagesAndBestTimes()
    {
        var first = Play("1\nlook\n1 Space\nlook");
        Assert.DoesNotContain("TitleText4", first);
        Assert.Contains("StageImage1\nFrame1 color(1.00, 1.00, 1.00)\nStageNum1 \"STAGE 1\" color(1.00, 1.00, 1.00)\nBestTime1 \"\"", first);
        Assert.DoesNotContain("StageImage2", first);
        Save(4, 8.5f, 12f, 30f);
        var saved = Play("1\nlook\n1 Space\nlook");
        Assert.Contains("TitleText4", saved);
        Assert.Contains("BestTime2 \"ベストタイム：12.00\" color(0.80, 0.90, 1.00)", saved);
        Assert.Contains("StageImage4", saved);
        Assert.DoesNotContain("TitleText1", saved.Substring(saved.IndexOf("StageImage1")));
    }

    [Fact]
    public void StageButtonLoadsItsStageASecondLater()
    {
        // 49 frames are 0.98 s, one frame short of the load, while 50 frames reach 1 s. Clicking
        // stage 2 first fails because its button stays hidden without a save.
        Assert.DoesNotContain("scene Stage1", Play("1 Space\nclick OnClickToStage1\n49"));
        Assert.EndsWith("no shown button OnClickToStage2\nplay Click\nscene Stage1\n", Play("1 Space\nclick OnClickToStage2\nclick OnClickToStage1\n50"));
    }

    /// <summary>
    /// The Escape frame ends the run, so the look line is never read and only the first scene line
    /// is printed.
    /// </summary>
    [Fact]
    public void EscapeEndsTheRun() => Assert.Equal("scene Title\n", Play("1 Escape\nlook"));

    [Fact]
    public void ArrowKeysPushTheBallWhileTimersCount()
    {
        // The stage has run 1 + 49 = 50 frames, so both timers read 50 × 0.02 = 1.00.
        var output = Play(ToStage1 + "49 RightArrow\nlook");
        Assert.Contains("play Music1", output);
        Assert.Contains("Timer \": 1.00\"", output);
        Assert.Contains("LapTimer \": 1.00\"", output);
        Assert.Contains("Player at (17.05,", output);
    }

    [Fact]
    public void WallsBounceAndPadsFlipGravity()
    {
        var output = Play(ToStage1 + "touch WallBottom\n5\nlook");
        Assert.Contains("play Bounce", output);
        Assert.True(At(output, 2) > 9);
        Play(ToStage1 + "touch GravityChangeBottom");
        // Gravity is a static that Run never resets, so it can still be read after Play returns.
        Assert.Equal(9.8f, Physics2D.gravity.y);
        Play(ToStage1 + "touch GravityChangeBottom\ntouch GravityChangeTop");
        Assert.Equal(-9.8f, Physics2D.gravity.y);
    }

    [Fact]
    public void EnemySendsTheBallBackAndRestartsTheLap()
    {
        // Before the touch, the stage has run 1 + 50 = 51 frames. One more frame makes the timer
        // 52 × 0.02 = 1.04, while the lap timer, restarted by the enemy, reads 0.02.
        var output = Play(ToStage1 + "50 RightArrow\ntouch Enemy\nlook\n1\nlook");
        Assert.Contains("Player at (0.00, 0.00, 0.00)", output);
        Assert.Contains("Count \": 1\"", output);
        Assert.Contains("Timer \": 1.04\" color(1.00, 1.00, 1.00)\nLapTimer \": 0.02\"", output);
    }

    [Fact]
    public void GoalSavesProgressAndShowsTheClearPanel()
    {
        // Touching the goal after one stage frame gives a best time of 1 × 0.02 = 0.02.
        var output = Play(ToStage1 + "touch Finish1\nlook");
        Assert.Contains("stop Music1\nplay Clear\nステージクリア\n", output);
        Assert.Contains("StageClearPanel\nNextStage2", output);
        Assert.DoesNotContain("Player at", output);
        // A new Play reads the same save file, since the constructor ran only once for this test.
        Assert.Contains("BestTime1 \"ベストタイム：0.02\"", Play("1 Space\nlook"));
        Assert.Contains("StageImage2", Play("1 Space\nlook"));
    }

    [Fact]
    public void ClearPanelLoadsTheNextStageThenTheEnding()
    {
        // The load is printed straight after the click because Run ends each command with
        // EndOfFrame.
        Assert.EndsWith("scene Stage2\n", Play(ToStage1 + "touch Finish1\nclick NextStage2"));
        Save(4);
        Assert.EndsWith("scene Ending\n", Play(ToEnding));
    }

    [Fact]
    public void GivingUpShowsGameOverAndRetryReloadsTheStage()
    {
        Save(2);
        // Save(2) unlocks stage 2 so its title button is shown.
        var output = Play("1 Space\nclick OnClickToStage2\n51\nclick GameOver\nlook\nclick GameRetry");
        Assert.Contains("ゲームオーバー\n", output);
        Assert.Contains("GameOverPanel\nGameRetry\n", output);
        Assert.EndsWith("scene Stage2\n", output);
    }

    [Fact]
    public void ExitButtonGoesBackToTheTitle() => Assert.EndsWith("scene Title\n", Play(ToStage1 + "click ButtonExit"));

    [Fact]
    public void EndingScrollsUpThenReturnsToTheTitle()
    {
        Save(4);
        // The look after 900 frames checks the roll's position. The 880 frames after it, 1780
        // frames or 35.6 s in all, must end on the title scene.
        var output = Play(ToEnding + "900\nlook\n880");
        Assert.Contains("EndRoll at (0.00, 2429.98, 0.00)", output);
        Assert.EndsWith("\nscene Title\n", output);
    }

    [Fact]
    public void VolumeSliderSetsTheListenerVolume() =>
        Assert.Contains("VolumeSlider value 0.25\nToggle Open=False\nvolume 0.25", Play("1\nslide 0.25\nlook"));

    /// <summary>
    /// No frame runs before the toggle, so the change shows in the very next look.
    /// </summary>
    [Fact]
    public void ToggleSetsTheAnimatorBoolean() => Assert.Contains("Toggle Open=True", Play("toggle on\nlook"));

    [Fact]
    public void SlowerClearKeepsTheBestTimeAndTheUnlock()
    {
        // This seeds a faster time and a later unlock, so the 0.02 clear of stage 1 must change
        // neither.
        Save(3, 0.01f);
        Play(ToStage1 + "touch Finish1");
        Assert.Equal(0.01f, PlayerPrefs.GetFloat("SaveBestTime1"));
        Assert.Equal(3, PlayerPrefs.GetInt("SaveStageClear"));
    }

    /// <summary>
    /// Both arrows are held for the same 9 frames, and x must still end at 0.72.
    /// </summary>
    [Fact]
    public void RightWinsWhenBothArrowsAreHeld() => Assert.Contains("Player at (0.72,", Play(ToStage1 + "9 LeftArrow RightArrow\nlook"));

    [Fact]
    public void SpeedOverTheLimitIsDampedOnXOnly()
    {
        var output = Play(ToStage1 + "99 RightArrow\nlook");
        // Both coordinates come from the single look after 1 + 99 = 100 stage frames.
        Assert.Equal(59.00f, At(output, 1));
        Assert.Equal(-19.80f, At(output, 2));
    }

    [Fact]
    public void ColourTiersKeepTheirBounds()
    {
        // Each best time sits on or just past the edge of a colour band, and each is checked
        // against the colour it must show.
        Save(5, 9f, 15f, 15.01f, 12.01f);
        var output = Play("1\n1 Space\nlook");
        Assert.Contains("BestTime1 \"ベストタイム：9.00\" color(1.00, 1.00, 0.50)", output);
        Assert.Contains("BestTime2 \"ベストタイム：15.00\" color(0.80, 0.90, 1.00)", output);
        Assert.Contains("BestTime3 \"ベストタイム：15.01\" color(1.00, 1.00, 1.00)", output);
        Assert.Contains("BestTime4 \"ベストタイム：12.01\" color(0.80, 0.90, 1.00)", output);
    }
}
