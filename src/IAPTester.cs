/*
 * Test screen for purchases. Start fills a dropdown with every product ID and wires up the
 * dropdown and the buy button. Update shows the store's initialization state every two seconds,
 * and each purchase result is appended to a log text.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPTester : MonoBehaviour 
{
	public GameObject Dropdown;
	public GameObject IAPState;
	public GameObject BuyButton;
	public GameObject Log;

	int mActualIAPItem;
	float mTime;
    
	void Start () 
	{
        Debug.Log("IAPTester Started...");
        Dropdown aDropdown = Dropdown.GetComponent<Dropdown>();
		aDropdown.options.Clear();
		for (int i = 0; i < IAPManager.mIAPItems.Length; i++)
		{
			Dropdown.OptionData aOption = new Dropdown.OptionData();
			aOption.text = IAPManager.mIAPItems[i];
			aDropdown.options.Add(aOption);
		}
		aDropdown.RefreshShownValue();
		aDropdown.onValueChanged.AddListener(OnValueChanged_IAPItem);
		BuyButton.GetComponent<Button>().onClick.AddListener(OnClick_Buy);
		mActualIAPItem = 0;

		mTime = 1.0f;

	}
	
	void Update () 
	{
		mTime -= Time.deltaTime;
		if (mTime < 0)
		{
			// Adding 2 instead of resetting keeps a steady two-second rhythm when a frame
			// overshoots; the first check comes after one second.
			mTime += 2;
			Text aIAPState = IAPState.GetComponent<Text>();
			if (IAPManager.IsInitialized())
			{
				aIAPState.text = "Initialized";
			}
			else
			{
				aIAPState.text = "Error";
			}

		}
}

	void LogIt(string aLog)
	{
		Text aText = Log.GetComponent<Text>();
		aText.text = aText.text + "\n" + aLog;
	}

	//ON EVERYTIME CHANGES IN THE DROPDOWN MENU  SET THE VALUE TO GET THE INDEX OF CHOISE
	public void OnValueChanged_IAPItem(int aValue)
	{
		mActualIAPItem = aValue;
	}

	public void OnClick_Buy()
	{
		// The dropdown index casts straight to PackNames because the options were added in
		// mIAPItems order.
		IAPManager.Buy((IAPManager.PackNames)mActualIAPItem, OnBuyDone);
	}

	//GET FEEDBACK IN ON BUYDONE
	public void OnBuyDone(bool aOk, string aDetails)
	{
		LogIt("Buy Done: " + aOk + ">>>" + aDetails);
	}
}
