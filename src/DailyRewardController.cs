using UnityEngine;
using MIROVIA.Common.Unity;

public class DailyRewardController : SingletonBehaviour<DailyRewardController>
{
    public GameObject ButtonRewardGameObject;

    public void showRewardButton(bool show)
    {
        ButtonRewardGameObject.SetActive(show);
    }
}
