/*
 * Opens test popups from the keyboard: J, K and L create the yes/no/cancel, yes/no and OK layouts
 * through ALTPopUpManager.
 */
using UnityEngine;

public class TestALTPopUp : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            ALTPopUpManager.Instance.createPopUp("Hello", "Hello from yes no cancel", onBtnYes, onBtnNo, onBtnCancel);
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            ALTPopUpManager.Instance.createPopUp("Hello", "Hello from yes no", onBtnYes, onBtnNo);
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            ALTPopUpManager.Instance.createPopUp("Hello", "Hello from Ok", onBtnOk);
        }
    }

    /// <summary>
    /// Each callback prints its button and calls ALTPopUpManager.removePopUp, which destroys the
    /// top popup and reactivates the one under it.
    /// </summary>
    void onBtnYes()
    {
        print("Btn Yes!");
        ALTPopUpManager.Instance.removePopUp();
    }
    void onBtnNo()
    {
        print("Btn no!");
        ALTPopUpManager.Instance.removePopUp();
    }
    void onBtnCancel()
    {
        print("Btn cancel!");
        ALTPopUpManager.Instance.removePopUp();
    }
    void onBtnOk()
    {
        print("Btn ok!");
        ALTPopUpManager.Instance.removePopUp();
    }
}
