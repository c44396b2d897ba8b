/*
 * Keeps a single scene-wide instance that builds popups from a prefab and shows them one at a time
 * as a stack. Each createPopUp overload instantiates and configures a popup and parents it under
 * this object. It then hides the popup currently on top and pushes the new one. removePopUp
 * destroys the top popup and reactivates the one beneath it, so closing popups in turn walks back
 * through the earlier ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ALTPopUpManager : MonoBehaviour
{
    public static ALTPopUpManager Instance;

    public GameObject altPopup;

    /// <summary>
    /// Holds the popup GameObjects, newest on top; only the top one is left active.
    /// </summary>
    Stack sPopup = new Stack();

    void Awake()
    {
        // A later copy destroys its own GameObject and leaves Instance pointing at the first one.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    public void createPopUp(string title, string content, UnityAction yesEvent, UnityAction noEvent, UnityAction cancelEvent)
    {
        GameObject go = Instantiate(altPopup, Vector3.zero, altPopup.transform.rotation);
        ALTPopUp pop = go.GetComponent<ALTPopUp>();
        pop.createYesNoCancel(title, content, yesEvent, noEvent, cancelEvent);
        // Passing false keeps the zero position and prefab rotation as local values relative to
        // this object.
        go.transform.SetParent(transform, false);
        pop.showPopUp();

        if (sPopup.Count > 0)
        {
            GameObject currentPopUp = sPopup.Peek() as GameObject;
            currentPopUp.SetActive(false);
        }
        sPopup.Push(go);
    }

    public void createPopUp(string title, string content, UnityAction yesEvent, UnityAction noEvent)
    {
        GameObject go = Instantiate(altPopup, Vector3.zero, altPopup.transform.rotation);
        ALTPopUp pop = go.GetComponent<ALTPopUp>();
        pop.createYesNo(title, content, yesEvent, noEvent);
        go.transform.SetParent(transform, false);
        pop.showPopUp();

        if (sPopup.Count > 0)
        {
            GameObject currentPopUp = sPopup.Peek() as GameObject;
            currentPopUp.SetActive(false);
        }
        sPopup.Push(go);
    }

    public void createPopUp(string title, string content, UnityAction okEvent)
    {
        GameObject go = Instantiate(altPopup, Vector3.zero, altPopup.transform.rotation);
        ALTPopUp pop = go.GetComponent<ALTPopUp>();
        pop.createOK(title, content, okEvent);
        go.transform.SetParent(transform, false);
        pop.showPopUp();

        if (sPopup.Count > 0)
        {
            GameObject currentPopUp = sPopup.Peek() as GameObject;
            currentPopUp.SetActive(false);
        }
        sPopup.Push(go);
    }

    public void removePopUp()
    {
        // Pop throws InvalidOperationException when no popup is stacked.
        GameObject currentPopUp = sPopup.Pop() as GameObject;
        Destroy(currentPopUp);

        if (sPopup.Count > 0)
        {
            currentPopUp = sPopup.Peek() as GameObject;
            currentPopUp.SetActive(true);
        }
    }
}
