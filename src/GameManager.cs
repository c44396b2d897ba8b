using System.Collections.Generic;
using UnityEngine;
using MIROVIA.Common.Unity;

public class GameManager : SingletonBehaviour<GameManager>
{
    // The pool of gem bursts that GemHolder takes from.
    public static List<GameObject> listParticleGems = new List<GameObject>();

    public GameObject particleGemPrefab;
    public int particleGemCount = 3;

    public bool isGameStarted;
    public float speed = 5;

    void Awake()
    {
        listParticleGems = new List<GameObject>();
        for (var i = 0; i < particleGemCount; i++)
        {
            GameObject particleGem = Instantiate(particleGemPrefab, Vector3.zero, particleGemPrefab.transform.rotation);
            particleGem.SetActive(false);
            listParticleGems.Add(particleGem);
        }
    }

    public void OnGameStart()
    {
        isGameStarted = true;
        speed = 5;
    }

    public void setSpeed(float newSpeed)
    {
        speed = newSpeed;
    }
}
