/*
 * Drives the game's scenes and checks the loading bar, the main menu timing, the start of a round,
 * scoring and speed, gem pickups with their bursts, game over scores, the menu buttons, the
 * sounds, the camera and the gem motion. Each test begins in the fresh game scene that SceneTest
 * opens, with PlayerPrefs and the stored players emptied. Values such as coins and the best score
 * are therefore set right before the scene that should show them. Run hands Program one command
 * line: an empty line, a wait, a button click, a key or a message sent to a named object.
 */
using MIROVIA.Common.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void LoadingFillsWithTheProgressThenTheGameSceneStands()
    {
        // Scene 0 replaces the scene that the base constructor opened. One frame passes before the
        // loop, so the fill read after the next frame is expected to be 0 and then to rise by 0.25
        // a frame.
        Program.Open(0);
        Image progress = Find("Progress").GetComponent<Image>();
        Run("");
        // After the step that reads 0.75, the game scene has replaced the loading scene, so
        // MenuManager exists and Progress is gone.
        foreach (float expected in new[] { 0f, 0.25f, 0.5f, 0.75f })
        {
            Run("");
            Assert.Equal(expected, progress.fillAmount);
        }
        Assert.NotNull(Find("MenuManager"));
        Assert.Null(Find("Progress"));
    }

    [Fact]
    public void MainMenuShowsPlayAndScoresTwoSecondsAfterLoad()
    {
        // The prefs are set before the scene opens so the menu reads them on load: the coins show
        // at once, while Score, Best and Play stay hidden.
        PlayerPrefs.SetInt("COINS", 3);
        PlayerPrefs.SetInt("BEST_SCORE", 7);
        Program.Open(2);
        Assert.Equal("3", TextOf("Coins"));
        Assert.Null(Find("Score"));
        Assert.Null(Find("Best"));
        Assert.Null(Find("Play"));
        Assert.Equal("menu", Played("HTMusic"));
        // A wait of 1.9 seconds stops just short of the two-second delay. The extra 0.1 crosses
        // it, and then Play, a score of 0 and the best of 7 appear.
        Run("wait 1.9");
        Assert.Null(Find("Play"));
        Run("wait 0.1");
        Assert.NotNull(Find("Play"));
        Assert.Equal("0", TextOf("Score"));
        Assert.Equal("7", TextOf("Best"));
        Assert.Null(Find("Loading"));
    }

    [Fact]
    public void PlayStartsTheRound()
    {
        Run("wait 2");
        // The speed is set to 9 first, so reading 5 after Play shows that starting a round resets
        // the speed instead of keeping the old value.
        GameManager.SharedInstance.setSpeed(9);
        Run("click Play");
        Assert.True(GameManager.SharedInstance.isGameStarted);
        Assert.Equal(5, GameManager.SharedInstance.speed);
        foreach (string hidden in new[] { "MainMenu", "GameOver", "DailyReward", "WatchForCoin" }) Assert.Null(Find(hidden));
        Assert.Equal("button", Played("SoundManager"));
        Assert.Equal("game", Played("HTMusic"));
    }

    [Fact]
    public void PointsRaiseTheScoreAndTheSpeed()
    {
        Run("wait 2");
        Run("click Play");
        // Each point adds 0.02 to a starting speed of 5. One point gives 5.02, and fifty give 5 +
        // 50 × 0.02 = 6. Both are compared to four decimals because of float rounding.
        Run("send MenuManager Add1Point");
        Assert.Equal("1", TextOf("Score"));
        Assert.Equal(5.02f, GameManager.SharedInstance.speed, 4);
        for (int i = 1; i < 50; i++) Run("send MenuManager Add1Point");
        Assert.Equal("50", TextOf("Score"));
        Assert.Equal(6f, GameManager.SharedInstance.speed, 4);
    }

    [Fact]
    public void GemPickupShowsABurstAndCountsACoin()
    {
        Vector3 gem = Find("Gem1").transform.position;
        Run("send Gem1 OnTriggerEnter");
        // The first pooled burst is expected to move to the gem's place and show. The pickup also
        // saves one coin and removes the gem, and the game over panel then lists the one gem.
        GameObject burst = GameManager.listParticleGems[0];
        Assert.True(burst.activeInHierarchy);
        Assert.Equal(gem, burst.transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("COINS"));
        Assert.Equal("1", TextOf("Coins"));
        Assert.Null(Find("Gem1"));
        Run("send MenuManager onGameOver");
        Assert.Equal("1", TextOf("Gems"));
    }

    [Fact]
    public void WithEveryBurstShownTheCoinStillCounts()
    {
        // Four pickups count four coins, but only three bursts are active, and the third of them
        // sits at z 6.
        for (int i = 1; i <= 4; i++) Run("send Gem" + i + " OnTriggerEnter");
        Assert.Equal(4, CoinManager.Instance.Coins);
        Assert.Equal(3, GameManager.listParticleGems.FindAll(b => b.activeInHierarchy).Count);
        Assert.Equal(6f, GameManager.listParticleGems[2].transform.position.z);
    }

    [Fact]
    public void GameOverRaisesTheBestScoreWhenBeaten()
    {
        // A saved best of 1 loses to a score of 2, so LAST_SCORE and the best both become 2. No
        // gem was picked up, so Gems reads 0.
        PlayerPrefs.SetInt("BEST_SCORE", 1);
        Run("wait 2");
        Run("click Play");
        Run("send MenuManager Add1Point");
        Run("send MenuManager Add1Point");
        Run("send MenuManager onGameOver");
        Assert.Equal(2, PlayerPrefs.GetInt("LAST_SCORE"));
        Assert.Equal(2, Score.LoadBestScore());
        Assert.Equal("2", TextOf("LastScore"));
        Assert.Equal("2", TextOf("BestScore"));
        Assert.Equal("0", TextOf("Gems"));
        Assert.Null(Find("Score"));
        Assert.Equal("menu", Played("HTMusic"));
    }

    [Fact]
    public void GameOverKeepsTheBestScoreWhenNotBeaten()
    {
        // This round is never started with Play, yet the point still counts. The best of 5 stays
        // above the score of 1.
        PlayerPrefs.SetInt("BEST_SCORE", 5);
        Run("send MenuManager Add1Point");
        Run("send MenuManager onGameOver");
        Assert.Equal(1, PlayerPrefs.GetInt("LAST_SCORE"));
        Assert.Equal(5, Score.LoadBestScore());
        Assert.Equal("5", TextOf("BestScore"));
    }

    [Fact]
    public void ButtonsRestartOpenTheLeaderBoardAndTheStore()
    {
        Run("wait 2");
        Run("click LeaderBoard");
        Assert.NotNull(Find("LeaderBoardPanel"));
        Assert.Equal("button", Played("SoundManager"));
        // Coins added through CoinManager only show after updateCoinText is called.
        CoinManager.Instance.AddCoins(2);
        MenuManager.SharedInstance.updateCoinText();
        Assert.Equal("2", TextOf("Coins"));

        Run("send MenuManager Add1Point");
        Run("send MenuManager onGameOver");
        MenuManager before = MenuManager.SharedInstance;
        // Restart reloads the scene. After the two-second menu delay a new MenuManager instance
        // exists, and the score is back to 0.
        Run("click Restart");
        Run("wait 2");
        Assert.NotSame(before, MenuManager.SharedInstance);
        Assert.Equal("0", TextOf("Score"));

        // The AudioSource is held before Store is clicked, because after the click no MenuManager
        // is left. The held reference still reports the button clip.
        AudioSource sound = Find("SoundManager").GetComponent<AudioSource>();
        Run("click Store");
        Assert.Equal("button", sound.lastPlayed.name);
        Assert.Null(Object.FindObjectOfType<MenuManager>());
    }

    [Fact]
    public void SoundManagerPlaysItsClipsAndManagerBaseFindsIt()
    {
        foreach (var (play, clip) in new (System.Action, string)[] {
            (SoundManager.SharedInstance.PlaySoundJump, "jump"),
            (SoundManager.SharedInstance.PlaySoundFail, "fail"),
            (SoundManager.SharedInstance.PlaySoundButton, "button") })
        {
            play();
            Assert.Equal(clip, Played("SoundManager"));
        }
        // Adding a ManagerBase to a new object is expected to fill its soundManager with the
        // shared SoundManager.
        Assert.Same(SoundManager.SharedInstance, new GameObject("Manager").AddComponent<ManagerBase>().soundManager);
    }

    [Fact]
    public void CameraFollowsTheSphereButNotItsHeight()
    {
        Transform camera = Find("Camera").transform;
        // A sphere at (1, 2, 3) moves the camera to (1, 0, 3) after one frame: x and z follow, and
        // the height stays 0.
        Find("Sphere").transform.position = new Vector3(1, 2, 3);
        Run("");
        Assert.Equal(new Vector3(1, 0, 3), camera.position);
    }

    [Fact]
    public void GemsBobAndTurnAndBurstsHideAfterASecond()
    {
        Transform gem = Find("Gem2").transform;
        Run("");
        // The gem's height is 1 plus a 0.1 sine wave at twice the game time. One frame turns it 2
        // degrees about y, so the quaternion's y part is sin(1°), half the angle.
        Assert.Equal(1 + Mathf.Sin(Time.time * 2) * 0.1f, gem.position.y, 5);
        Assert.Equal(Quaternion.Euler(new Vector3(0, 2, 0)), gem.localRotation);
        Assert.Equal(System.Math.Sin(System.Math.PI / 180), gem.localRotation.y, 5);

        GameManager.listParticleGems[0].SetActive(true);
        // A shown burst is still active at 0.9 seconds and is hidden at 1.0, when the TileBurst
        // object is gone as well.
        Run("wait 0.9");
        Assert.True(GameManager.listParticleGems[0].activeInHierarchy);
        Assert.NotNull(Find("TileBurst"));
        Run("wait 0.1");
        Assert.False(GameManager.listParticleGems[0].activeInHierarchy);
        Assert.Null(Find("TileBurst"));
    }
}
