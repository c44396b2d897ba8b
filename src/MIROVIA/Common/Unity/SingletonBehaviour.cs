using UnityEngine;

namespace MIROVIA.Common.Unity
{
    public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _sharedInstance;

        public bool CanDestroyOnLoad;

        public static T SharedInstance
        {
            get
            {
                // Kept once found; found again once that object is destroyed (a scene load).
                if (_sharedInstance == null)
                {
                    _sharedInstance = FindObjectOfType<T>();
                }

                return _sharedInstance;
            }
        }
    }
}
