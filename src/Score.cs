using UnityEngine;

public static class Score
{
    private const string LAST_SCORE = "LAST_SCORE";
    private const string BEST_SCORE = "BEST_SCORE";

    public static void SaveLastScore(int score)
    {
        PlayerPrefs.SetInt(LAST_SCORE, score);
        // The best score is raised only when beaten.
        if (score > LoadBestScore())
        {
            PlayerPrefs.SetInt(BEST_SCORE, score);
        }
    }

    public static int LoadBestScore()
    {
        return PlayerPrefs.GetInt(BEST_SCORE);
    }
}
