/*
 * Loading screen that starts loading the "Main" scene asynchronously on Start and sets
 * ProgressImage's fill to the load progress each frame until the operation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour {

    public Image ProgressImage;

    // Use this for initialization
    void Start() {
        StartCoroutine(LoadSceneAsync("Main"));
    }

    IEnumerator LoadSceneAsync(string name) {
        // Waits one frame before the load begins.
        yield return null;
        AsyncOperation ao = SceneManager.LoadSceneAsync(name);
        while (!ao.isDone) {
            Debug.Log("loading " + ao.progress.ToString("n2"));
            ProgressImage.fillAmount = ao.progress;
            yield return null;
        }
    }

    // Update is called once per frame
    void Update() { }
}
