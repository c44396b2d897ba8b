/*
 * Runs the leaderboard against a Firebase Realtime Database node, TwistBall, filled with twelve
 * players. It checks registration through the name panel, the ranked top ten, the player's own row
 * and closing the board. Open clicks the button and waits until the board's first read has been
 * logged to the console. Returning stores a player id and name, so no name panel appears. Players
 * reads the whole node by blocking on the async get.
 */
using System.Collections.Generic;
using Firebase.Database;
using HT.Common.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaderBoardTests : SceneTest
{
    /// <summary>
    /// Green colors the viewer's own row and Blue colors the other rows, as the rank checks expect.
    /// </summary>
    static readonly Color Green = new Color(0f, 1f, 86f / 255f, 1f), Blue = new Color(0f, 128f / 255f, 1f, 1f);

    // Twelve other players, scoring 10 to 120.
    public LeaderBoardTests()
    {
        for (int i = 1; i <= 12; i++) Write("TwistBall/p" + i, new Dictionary<string, object> { ["name"] = "P" + i, ["score"] = 10 * i });
        Run("wait 2");
    }

    static Dictionary<string, object> Players =>
        (Dictionary<string, object>)FirebaseDatabase.DefaultInstance.GetReference("TwistBall").GetValueAsync().Result.Value;

    static Dictionary<string, object> Player(string id) => (Dictionary<string, object>)Players[id];

    // Opens the leaderboard and waits for its first read, which ends in a later frame.
    HTLeaderBoard Open()
    {
        Run("click LeaderBoard");
        WaitFor("A&");
        return Object.FindObjectOfType<HTLeaderBoard>();
    }

    HTLeaderBoard Returning(int best)
    {
        HTSecuredPlayerPrefs.SetString("PLAYER_ID", "me");
        HTSecuredPlayerPrefs.SetString("PLAYER_NAME", "Bo");
        PlayerPrefs.SetInt("BEST_SCORE", best);
        // The stored score of 3 is below the local best, so opening the board is expected to raise
        // it to that best, which is 7 in the rank test.
        Write("TwistBall/me", new Dictionary<string, object> { ["name"] = "Bo", ["score"] = 3 });
        return Open();
    }

    [Fact]
    public void FirstVisitRegistersThePlayerAndShowsTheTopTen()
    {
        // With 115, Ann ranks second, between P12 at 120 and P11 at 110. This pushes the list down
        // so that P4 at 40 is tenth, and only her row is green. Scores come back as long values,
        // hence 115L.
        PlayerPrefs.SetInt("BEST_SCORE", 115);
        HTLeaderBoard board = Open();
        Assert.NotNull(Find("NamePanel"));
        Run("type Ann");
        Run("click OK");
        Assert.Null(Find("NamePanel"));
        Dictionary<string, object> me = Player(HTSecuredPlayerPrefs.GetString("PLAYER_ID"));
        Assert.Equal("Ann", me["name"]);
        Assert.Equal(115L, me["score"]);
        string[] names = { "P12", "Ann", "P11", "P10", "P9", "P8", "P7", "P6", "P5", "P4" };
        for (int i = 0; i < 10; i++)
        {
            LeaderItem item = board.leaderItems[i];
            Assert.Equal((i + 1) + " " + names[i], item.RankText.text + " " + item.NameText.text);
            Assert.Equal(i == 1 ? Green : Blue, item.GetComponent<Image>().color);
        }
        Assert.Equal("115", board.leaderItems[1].ScoreText.text);
        Assert.Equal("40", board.leaderItems[9].ScoreText.text);
    }

    [Fact]
    public void AnEmptyNameRegistersOneNoNameWhileTheBoardChanges()
    {
        Open();
        // Two scores change while the name panel is open. OK with an empty name still adds exactly
        // one player, named "no name", for 13 in all.
        Write("TwistBall/p1/score", 11);
        Write("TwistBall/p2/score", 21);
        Run("click OK");
        Assert.Equal("no name", Player(HTSecuredPlayerPrefs.GetString("PLAYER_ID"))["name"]);
        Assert.Equal(13, Players.Count);
    }

    [Fact]
    public void CancelRegistersNobody()
    {
        Open();
        Run("click Cancel");
        Assert.Null(Find("NamePanel"));
        // Without registration the stored id reads as an empty string, and the node keeps its
        // twelve players.
        Assert.Equal("", HTSecuredPlayerPrefs.GetString("PLAYER_ID"));
        Assert.Equal(12, Players.Count);
    }

    [Fact]
    public void ReturningPlayerPastTenSeesTheOwnRank()
    {
        // All twelve players score 10 or more, so a best of 7 ranks 13th. That is outside the top
        // ten, so the own row below the list is shown.
        HTLeaderBoard board = Returning(7);
        Assert.Equal(7L, Player("me")["score"]);
        Assert.Null(Find("NamePanel"));
        Assert.True(board.itemMe.gameObject.activeInHierarchy);
        Assert.Equal("13 Bo 7", board.itemMe.RankText.text + " " + board.itemMe.NameText.text + " " + board.itemMe.ScoreText.text);
    }

    [Fact]
    public void WithinTheTopTenTheOwnItemIsHidden()
    {
        // A best of 200 puts the player first. The own row is hidden, and the top row is green
        // instead.
        HTLeaderBoard board = Returning(200);
        Assert.False(board.itemMe.gameObject.activeInHierarchy);
        Assert.Equal("Bo", board.leaderItems[0].NameText.text);
        Assert.Equal(Green, board.leaderItems[0].GetComponent<Image>().color);
    }

    [Fact]
    public void CloseHidesTheLeaderBoardWithTheButtonSound()
    {
        Open();
        // A jump clip plays first, so a later button clip can only come from Close.
        SoundManager.SharedInstance.PlaySoundJump();
        Run("click Close");
        Assert.Null(Find("LeaderBoardPanel"));
        Assert.Equal("button", Played("SoundManager"));
    }
}
