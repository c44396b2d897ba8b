using UnityEngine;
using UnityEngine.Events;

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
            ALTPopUpManager.Instance.createPopUp("Hello", "Hello from yes no cancel", new UnityAction(onBtnYes), new UnityAction(onBtnNo),new UnityAction(onBtnsCancel));
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            ALTPopUpManager.Instance.createPopUp("Hello", "Hello from yes no", new UnityAction(onBtnYes), new UnityAction(onBtnNo));
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            ALTPopUpManager.Instance.createPopUp("Hello", "Hello from Ok", new UnityAction(onBtnOk));
        }
    }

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
    void onBtnsCancel()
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
