/*
 * On any trigger entry, activates the first inactive pooled gem particle at this gem's position,
 * adds one coin, counts one gem in the menu, then deactivates itself.
 */
using UnityEngine;
using MIROVIA.Common.Unity;


    public class GemHolder : MonoBehaviour {

        void OnTriggerEnter(Collider c)
        {
            // If every pooled particle is already active, none is shown.
            for (var i = 0; i < GameManager.listParticleGems.Count; i++)
            {
                if (!GameManager.listParticleGems[i].activeInHierarchy)
                {
                    GameManager.listParticleGems[i].transform.position = transform.position;
                    GameManager.listParticleGems[i].SetActive(true);
                   
                    break;
                }

            }
            CoinManager.Instance.AddCoins(1);
            MenuManager.SharedInstance.Add1Gem();
            gameObject.SetActive(false);
        }
    }
