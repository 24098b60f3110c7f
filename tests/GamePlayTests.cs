/*
 * Drives the GamePlay scene through its public handlers and through touches given as argument
 * lists to Program.Run, then checks the screen, the log lines, the save data and the GameManager
 * state. Each test starts from Play, which puts in a fresh SaveData at the chosen level before
 * loading the scene, so the level fixes the track length that the asserts compute. Time passes
 * only through Engine.Frame and Engine.Run, and waits such as 2.1 seconds sit just past the delays
 * the asserts wait for. Values a test sets on the GameManager or EasyMonetizer singletons, such as
 * Tries or RewardedVideoLoaded, are set before Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The GamePlay scene: a level's track is 400 long a level, capped at 1200, a platform every 20.
/// </summary>
public class GamePlayTests : GameTest {
    /// <summary>
    /// Replaces SaveData.Instance before loading, so progress from an earlier Play in the same test
    /// is dropped, and Load runs the starting frames, so the returned handler's track is already
    /// laid when the asserts read it.
    /// </summary>
    private static GameHandler Play(int level = 1) {
        SaveData.Instance = new SaveData { Level = level };
        Load(Scenes.GamePlay);
        return Find<GameHandler>();
    }

    /// <summary>
    /// The tag names what the rider meets, such as Coin, End, Loop or Obstacle.
    /// </summary>
    private static void Touch(string tag) {
        Program.Run(new[] { "touch", tag });
    }

    /// <summary>
    /// Level 2 gives 2 × 400 = 800; level 4 would give 1600, but the cap holds it at 1200.
    /// </summary>
    [Theory]
    [InlineData(2, 800f)]
    [InlineData(4, 1200f)]
    public void LevelLaysPlatformsAlongItsCappedLengthWithEndAndFlagAtItsEnd(int level, float length) {
        GameHandler game = Play(level);
        Transform[] platforms = Engine.Active<Transform>().Where(t => t.name.StartsWith("Platform")).ToArray();
        // One platform every 20 units: 800 / 20 = 40 platforms, and 1200 / 20 = 60.
        Assert.Equal((int)(length / 20), platforms.Length);
        // The last platform starts one step before the end, so z stays at most length - 20; the
        // lower bound of -1 allows the first platform at or just behind the start.
        Assert.All(platforms, p => Assert.InRange(p.position.z, -1f, length - 20f));
        // The end trigger sits half a unit before the track's end, for example at 799.5 on level
        // 2.
        Assert.Equal(length - 0.5f, game.EndCollider.transform.position.z);
        Assert.True(game.Flag.activeSelf);
        Assert.InRange(game.Flag.transform.position.z, length - 1.5f, length - 0.5f);
    }

    [Fact]
    public void TimerCountsDownTurnsRedWithTheCountdownAndProgressFollowsTheRider() {
        GameHandler game = Play();
        // After 2.05 seconds the label reads 01:04 and is not yet red.
        Engine.Run(2.05f);
        Assert.Equal("01:04", game.GameTime.text);
        Assert.NotEqual(Color.red, game.GameTime.color);
        // With LevelTime set to 16, one more second gives 00:15; by then the label is red and the
        // countdown sound has played.
        game.LevelTime = 16;
        Engine.Run(1f);
        Assert.Equal("00:15", game.GameTime.text);
        Assert.Equal(Color.red, game.GameTime.color);
        Assert.Contains("Sound: CountDown", Log);

        // At z = 200 on a level-1 track of 400, the progress fill is 200 / 400 = 0.5, checked to
        // two decimals after one frame updates it.
        game._player.transform.position = new Vector3(0, 1, 200);
        Engine.Frame();
        Assert.Equal(0.5f, Field<Image>(game, "imageFill").fillAmount, 2);
    }

    [Fact]
    public void PauseSlowsTheGameAndResumeRestoresIt() {
        GameHandler game = Play();
        // The pause panel and the pause button are shown in turn, never together, and pausing
        // keeps timeScale at 0.01 rather than 0.
        game.SetGameOnPause();
        Assert.True(game.PausePanel.activeSelf && !game.Pause.gameObject.activeSelf);
        Assert.Equal((0.01f, GameState.GamePaused), (Time.timeScale, GameManager.Instance.CurrentGameState));
        game.ResumeGame();
        Assert.True(!game.PausePanel.activeSelf && game.Pause.gameObject.activeSelf);
        Assert.Equal((1f, GameState.None), (Time.timeScale, GameManager.Instance.CurrentGameState));
    }

    [Theory]
    [InlineData(false, "10")]
    [InlineData(true, "110")]
    public void EndTriggerFinishesWithTheRewardAndSavesTheNextLevel(bool coin, string reward) {
        // A coin raises the reward from 10 to 110, so it is worth 100 on top of the level's 10;
        // the coin is made first so there is one in the scene to touch.
        GameHandler game = Play();
        if (coin) {
            Object.Instantiate(game.Coin, Vector3.zero, Quaternion.identity, null);
            Touch("Coin");
        }
        Touch("End");
        // 2.1 seconds lets the delayed finish panels appear before the asserts read them.
        Engine.Run(2.1f);
        Assert.Equal(reward, game.Reward.text);
        Assert.True(game.GameFinishPanel.activeSelf && game.LevelRewardPanel.activeSelf);
        Assert.Equal(GameState.GameWin, GameManager.Instance.CurrentGameState);
        // Dropping the instance and calling InitializeGame means the values checked are the ones
        // it brings back: level 2 and the reward as coins.
        SaveData.Instance = null;
        GameManager.Instance.InitializeGame();
        Assert.Equal((2, int.Parse(reward)), (SaveData.Instance.Level, SaveData.Instance.Coins));
    }

    [Fact]
    public void SavedLevelRisesOnlyOnTheNewestLevel() {
        Play(3);
        // The saved level is raised to 5 after loading level 3, so finishing this older level must
        // leave it at 5.
        SaveData.Instance.Level = 5;
        Touch("End");
        Engine.Run(2.1f);
        Assert.Equal(5, SaveData.Instance.Level);
    }

    [Fact]
    public void EveryThirdTryShowsAnAdAndAWinStartsTheCountAgain() {
        // With Tries at 1 the finish shows no interstitial; with Tries at 2, the third try, it
        // does, and the win then sets Tries back to 0.
        GameManager.Instance.Tries = 1;
        Play();
        Touch("End");
        Engine.Run(2.1f);
        Assert.DoesNotContain("Ad: interstitial 2 in GamePlay", Log);
        GameManager.Instance.Tries = 2;
        Play();
        Touch("End");
        Engine.Run(2.1f);
        Assert.Contains("Ad: interstitial 2 in GamePlay", Log);
        Assert.Equal(0, GameManager.Instance.Tries);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void CrashOffersARevivedWhileAVideoIsLoadedThenShowsGameOver(bool videoLoaded, bool videoNotWatched) {
        // The cases are: a video loaded, no video, and a video loaded at the crash but gone when
        // the player asks for it; the loaded state is set before Play.
        BrireLio.EasyMonetizer.EasyMonetizer.Instance.RewardedVideoLoaded = videoLoaded;
        GameHandler game = Play();
        // Setting crashed and running one frame hands the crash to the handler, which clears the
        // flag, so the crash is handled once.
        game.ctrlhub.crashed = true;
        Engine.Frame();
        Assert.False(game.ctrlhub.crashed);
        Assert.Contains("Sound: LevelFailed", Log);
        // The second-try offer shows only when a rewarded video is loaded.
        Assert.Equal(videoLoaded, game.SecondTryPanel.activeSelf);
        if (videoNotWatched) {
            // Unloading the video before asking for it makes the watch fail, and the round must
            // still fall through to game over.
            BrireLio.EasyMonetizer.EasyMonetizer.Instance.RewardedVideoLoaded = false;
            game.ShowRewardedVideo();
        }
        // With the offer shown, game over is still hidden after 6 seconds and shown 2 seconds
        // later; without it, it is hidden at 0.5 and shown by 2.5.
        Engine.Run(videoLoaded ? 6f : 0.5f);
        Assert.False(game.GameOverPanel.activeSelf);
        Engine.Run(2f);
        Assert.False(game.SecondTryPanel.activeSelf);
        Assert.True(game.GameOverPanel.activeSelf && game.LevelRewardPanel.activeSelf);
        // A lost round shows a reward of 0 and a blank time.
        Assert.Equal(("0", "--:--"), (game.Reward.text, game.CompletionTime.text));
        Assert.Equal(GameState.GameLoose, GameManager.Instance.CurrentGameState);
    }

    [Fact]
    public void ReviveThroughAVideoPutsTheBikeOnTheLastPlatformAndRestartsTheTimerOnce() {
        GameHandler game = Play();
        game.ctrlhub.crashed = true;
        // Three seconds after the crash the offer is still open, so the video can be watched; the
        // timer text read now is compared later to show that the timer runs again.
        Engine.Run(3f);
        string before = game.GameTime.text;
        game.ShowRewardedVideo();
        // Reviving puts the bike at (0, 1, 1), compared as text, sets restartBike and closes the
        // offer.
        Assert.Equal(new Vector3(0, 1, 1).ToString(), game._player.transform.position.ToString());
        Assert.True(game.ctrlhub.restartBike && !game.SecondTryPanel.activeSelf);
        Engine.Run(4f);
        Assert.NotEqual(before, game.GameTime.text);
        Assert.False(game.GameOverPanel.activeSelf);

        // A second crash in the same round shows no offer, so a revive is given once per round.
        game.ctrlhub.crashed = true;
        Engine.Frame();
        Assert.False(game.SecondTryPanel.activeSelf);
    }

    [Fact]
    public void MainMenuAndRetryGoThroughTheLoadingScreen() {
        // Each button goes through LoadingScreen, which appears in the log between the scenes, and
        // 1.5 seconds is enough to reach the target.
        Play().LoadMainMenu();
        Engine.Run(1.5f);
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Play().LoadCurrentLevel();
        Engine.Run(1.5f);
        Assert.Equal(new[] { "GamePlay", "LoadingScreen", "MainMenu", "GamePlay", "LoadingScreen", "GamePlay" }, ScenesLoaded());
    }

    [Fact]
    public void ControlsDriveTheBikeAndFourSecondsUnableToJumpLoseTheRound() {
        GameHandler game = Play();
        keyboardControls controls = Find<keyboardControls>();
        controlHub hub = game.ctrlhub;
        controls.BreakBtnDown();
        Assert.True(hub.rearBrakeOn);
        controls.BreakBtnUp();
        // AccelrationBtnDown(false) and AccelrationBtnDown(true) set Vertical to 0.8992806 and
        // 1.112, and both values are compared exactly.
        controls.AccelrationBtnDown(false);
        Assert.Equal(0.8992806f, hub.Vertical);
        controls.AccelrationBtnDown(true);
        Assert.Equal(1.112f, hub.Vertical);
        controls.AccelrationBtnUp();
        controls.LeftBtnDown();
        Assert.Equal(-1f, hub.Horizontal);
        controls.RightBtnDown();
        Assert.Equal(1f, hub.Horizontal);
        controls.TurnBtnUp();
        Assert.Equal((false, 0f, 0f), (hub.rearBrakeOn, hub.Vertical, hub.Horizontal));

        // With the accelerometer on, the tilt's x goes straight to Horizontal and the left and
        // right buttons are hidden; turning it off shows them again.
        controls.AccelerometerControlOn();
        Engine.Tilt(new Vector3(0.3f, 0, 0));
        Engine.Frame();
        Assert.Equal(0.3f, hub.Horizontal);
        Assert.False(controls.RightLeftControl.activeSelf);
        controls.AccelerometerControlOff();
        Assert.True(controls.RightLeftControl.activeSelf);

        Rigidbody body = game._player.GetComponent<Rigidbody>();
        // Jump sets the vertical speed to 60000, DoubleJump brings it to 150000 and plays the
        // bunnyHop animation.
        controls.Jump();
        Assert.Equal(60000f, body.velocity.y);
        controls.DoubleJump();
        Assert.Equal(150000f, body.velocity.y);
        Assert.Contains("Animation: bunnyHop", Log);

        // R and right Control set both restart flags for one frame, and the next frame clears
        // them, since a key the host holds counts as down for one frame only.
        Engine.PressKey(KeyCode.R);
        Engine.PressKey(KeyCode.RightControl);
        Engine.Frame();
        Assert.True(hub.restartBike && hub.fullRestartBike);
        Engine.Frame();
        Assert.False(hub.restartBike || hub.fullRestartBike);

        // With canJump false a jump changes nothing, and four seconds unable to jump lose the
        // round: no failure sound at 3.9, the sound by 4.1.
        hub.canJump = false;
        controls.Jump();
        Assert.Equal(150000f, body.velocity.y);
        Engine.Run(3.9f);
        Assert.DoesNotContain("Sound: LevelFailed", Log);
        Engine.Run(0.2f);
        Assert.Contains("Sound: LevelFailed", Log);
    }

    [Fact]
    public void JumpTimerStartsAgainWhenTheBikeLands() {
        controlHub hub = Play().ctrlhub;
        // A landing, where canJump is true for one frame, starts the four-second count again, so 3
        // + 3 seconds with a landing between never fails.
        hub.canJump = false;
        Engine.Run(3f);
        hub.canJump = true;
        Engine.Frame();
        hub.canJump = false;
        Engine.Run(3f);
        Assert.DoesNotContain("Sound: LevelFailed", Log);
    }

    [Fact]
    public void CameraFollowsCoinSpinsAndSuspensionTracksTheSwingarm() {
        GameHandler game = Play();
        CameraMovment camera = Find<CameraMovment>();
        Vector3 start = camera.transform.position;
        // One frame moves the camera by 0.5 units, checked to three decimals, and after a further
        // second it sits at the rider's position plus its offset.
        Engine.Frame();
        Assert.Equal(0.5f, (camera.transform.position - start).magnitude, 3);
        Engine.Run(1f);
        Assert.Equal((camera.Rider.transform.position + camera.offset).ToString(), camera.transform.position.ToString());

        // A coin left alone for a second turns until its forward is about (0.64, 0, 0.77),
        // compared as text.
        GameObject coin = Object.Instantiate(game.Coin, Vector3.zero, Quaternion.identity, null);
        Engine.Run(1f);
        Assert.Equal(new Vector3(0.64f, 0, 0.77f).ToString(), coin.transform.forward.ToString());

        rear_suspensionAmmo shock = Find<rear_suspensionAmmo>();
        // A small x tilt of the swingarm pivot, after one frame, scales the spring to 0.4 on y and
        // turns the shock to a forward of about 0.45 on y and -0.89 on z, rounded to two places.
        shock.pendulumAngle.rotation = new Quaternion(0.02f, 0, 0, 0.9998f);
        Engine.Frame();
        Assert.Equal(0.4f, shock.ammoSpring.localScale.y, 3);
        Assert.Equal((0.45f, -0.89f), ((float)System.Math.Round(shock.transform.forward.y, 2), (float)System.Math.Round(shock.transform.forward.z, 2)));
    }

    [Fact]
    public void LoopCollidersSwitchAPieceBreaksLooseAndEscapeReturnsToTheMenu() {
        Play();
        LoopDetector loop = Find<LoopDetector>();
        // Touching the loop enables the next collider and disables both the previous one and the
        // loop's own box collider.
        Touch("Loop");
        Assert.True(loop.nextCol.enabled);
        Assert.False(loop.previousCol.enabled || loop.GetComponent<BoxCollider>().enabled);

        childscript helmet = Find<childscript>();
        // An obstacle hit detaches the helmet and gives it a Rigidbody; after 5.1 seconds its
        // Parent field is null while the object itself still exists.
        Touch("Obstacle");
        Assert.Null(helmet.transform.parent);
        Assert.NotNull(helmet.GetComponent<Rigidbody>());
        Engine.Run(5.1f);
        Assert.True(helmet.Parent == null && helmet != null);

        // Escape in GamePlay returns to the main menu within 0.1 seconds.
        Engine.PressKey(KeyCode.Escape);
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", Engine.ActiveScene);
    }
}
