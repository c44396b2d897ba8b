/*
 * Base behaviour exposing a SoundManager found in the scene on first access and then cached; while
 * none exists, every access searches again.
 */
using UnityEngine;
using MIROVIA.Common.Unity;

public class ManagerBase : MonoBehaviour
{
    private SoundManager _soundManager;
    public SoundManager soundManager
    {
        get
        {
            if (_soundManager == null)
            {
                _soundManager = FindObjectOfType<SoundManager>();
            }

            return _soundManager;
        }
    }
}
