using UnityEngine;
using MIROVIA.Common.Unity;

public class VideoRewardController : SingletonBehaviour<VideoRewardController>
{
    // The button that offers coins for watching a video.
    public GameObject ButtonWatchForCoinGameObject;

    public void showWatchForCoin(bool show)
    {
        ButtonWatchForCoinGameObject.SetActive(show);
    }
}
