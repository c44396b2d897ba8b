using UnityEngine;

public class CoinManager
{
    private const string COINS = "COINS";

    public static CoinManager Instance = new CoinManager();

    public int Coins
    {
        get { return PlayerPrefs.GetInt(COINS); }
    }

    public void AddCoins(int coins)
    {
        PlayerPrefs.SetInt(COINS, Coins + coins);
    }
}
