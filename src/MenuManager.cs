/*
 * Drives the menu and in-game HUD: Awake resets the run's point and gem counters, shows the coin
 * total, starts music track 0 and reveals the play button two seconds later. Button handlers start
 * a run with music track 1, open the store or leaderboard, or reload the game scene; Add1Point and
 * Add1Gem are called during play to raise the score, game speed and gem count, and onGameOver
 * saves the score and shows the results panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MIROVIA.Common.Unity;
using GoogleMobileAds.Api;

public class MenuManager : SingletonBehaviour<MenuManager> {

    public GameObject MainmenuGameObject;
    public GameObject GameoverGameObject;
    public GameObject LeaderBoardGameObject;
    public Text TextLoading;
    public GameObject ButtonPlayGameObject;
    [SerializeField] Text TextTotalCoin;
    [SerializeField] int m_point;
    int m_Gem;

    [SerializeField] Text TextScore;
    [SerializeField] Text lastScoreGameOver;
    [SerializeField] Text collectedGemGameOver;
    [SerializeField] Text bestScoreGameOver;
    [SerializeField] Text bestScore;

    void Awake()
    {
        m_point = 0;
        m_Gem = 0;
        CanDestroyOnLoad = true;
        // ShowButtonPlay is called by name through Invoke, so renaming that method silently breaks
        // this delayed call.
        Invoke("ShowButtonPlay", 2f);
        TextScore.gameObject.SetActive(false);
        bestScore.gameObject.SetActive(false);
        TextScore.text = "0";
        TextTotalCoin.text = CoinManager.Instance.Coins.ToString();
        HTMusic.SharedInstance.Play(0);
    }

    public void ShowButtonPlay()
    {
        ButtonPlayGameObject.SetActive(true);
        TextLoading.gameObject.SetActive(false);
        TextScore.gameObject.SetActive(true);
        bestScore.gameObject.SetActive(true);
        bestScore.text = "" + Score.LoadBestScore();
    }
    public void ShowMainMenu(bool show)
    {
        MainmenuGameObject.SetActive(show);
    }

    public void ShowGameOverMenu(bool show)
    {
        // Saving and refreshing the labels happen whether show is true or false, so the hide call
        // from onBtnPlay also stores the current point count.
        Score.SaveLastScore(m_point);
        int best = Score.LoadBestScore();
        lastScoreGameOver.text = m_point.ToString();
        bestScoreGameOver.text = best.ToString();
        collectedGemGameOver.text = m_Gem.ToString();

        GameoverGameObject.SetActive(show);
        if (show) 
        {
            TextScore.gameObject.SetActive(false);
        }

    }

    public void onGameOver()
    {
        ShowGameOverMenu(true);

        HTMusic.SharedInstance.Play(0);
    }

    public void onBtnPlay()
    {
        GameManager.SharedInstance.OnGameStart();
        ShowMainMenu(false);
        ShowGameOverMenu(false);
        DailyRewardController.SharedInstance.showRewardButton(false);
        VideoRewardController.SharedInstance.showWatchForCoin(false);

        SoundManager.SharedInstance.PlaySoundButton();
        
        HTMusic.SharedInstance.Play(1);
    }
    public void onBtnStore()
    {
        SceneManager.LoadScene(1);
        SoundManager.SharedInstance.PlaySoundButton();
    }
    public void onBtnLeaderBoard() {
        LeaderBoardGameObject.SetActive(true);
        
        SoundManager.SharedInstance.PlaySoundButton();
    }

    public void onBtnRestart()
    {
        SceneManager.LoadScene("Twist");
        SoundManager.SharedInstance.PlaySoundButton();
    }

    public void Add1Point()
    {
        m_point++;
        // Speed grows by 1 every 50 points from a base of 5; the float divisor keeps fractions,
        // e.g. 25 points gives 5.5 and 100 gives 7.
        GameManager.SharedInstance.setSpeed(5 + (m_point/50f));
        TextScore.text = m_point.ToString();
        Debug.Log("Add 1 point");
    }
    public void Add1Gem() {
        m_Gem++;
        // GemHolder adds the coin before calling this, so the refreshed total already includes the
        // new coin.
        TextTotalCoin.text = CoinManager.Instance.Coins.ToString();
    }

    public void updateCoinText()
    {
        TextTotalCoin.text = CoinManager.Instance.Coins.ToString();
    }
}
