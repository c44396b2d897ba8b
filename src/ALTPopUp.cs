/*
 * Fills one popup's title and body, attaches the caller's callbacks to its buttons and shows only
 * the buttons its layout uses. Each create method sets the text and adds the caller's listeners.
 * It then calls hideAllButtons, which hides every button and gives each one a listener that
 * deactivates the popup. Finally it re-enables the chosen buttons.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ALTPopUp : MonoBehaviour
{
    public Text textTitle, textContent;
    public Button btnYes, btnNo, btnCancel, btnOk;

    public void createYesNoCancel(string title, string content, UnityAction yesEvent,UnityAction noEvent, UnityAction cancelEvent)
    {
        textTitle.text = title;
        textContent.text = content;

        // Listeners are appended and never cleared here, so each create call on the same instance
        // adds to the listeners already present; the caller's listener goes in before the
        // deactivating one from hideAllButtons.
        btnYes.onClick.AddListener(yesEvent);
        btnNo.onClick.AddListener(noEvent);
        btnCancel.onClick.AddListener(cancelEvent);

        hideAllButtons();
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);
        btnCancel.gameObject.SetActive(true);
    }

    public void createYesNo(string title, string content, UnityAction yesEvent, UnityAction noEvent)
    {
        textTitle.text = title;
        textContent.text = content;

        btnYes.onClick.AddListener(yesEvent);
        btnNo.onClick.AddListener(noEvent);

        hideAllButtons();
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);
    }

    public void createOK(string title, string content, UnityAction okEvent)
    {
        textTitle.text = title;
        textContent.text = content;

        btnOk.onClick.AddListener(okEvent);

        hideAllButtons();
        btnOk.gameObject.SetActive(true);
    }

    public void showPopUp()
    {
        gameObject.SetActive(true);
    }

    public void removePopUp()
    {
        gameObject.SetActive(false);
    }

    private void hideAllButtons()
    {
        btnYes.gameObject.SetActive(false);
        btnNo.gameObject.SetActive(false);
        btnCancel.gameObject.SetActive(false);
        btnOk.gameObject.SetActive(false);

        // Every button, shown or not, gets a listener that only deactivates this popup; the popup
        // leaves ALTPopUpManager's stack only if a caller's callback calls
        // ALTPopUpManager.removePopUp.
        btnYes.onClick.AddListener(removePopUp);
        btnNo.onClick.AddListener(removePopUp);
        btnCancel.onClick.AddListener(removePopUp);
        btnOk.onClick.AddListener(removePopUp);
    }
}
