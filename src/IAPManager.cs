/*
 * Wraps Unity IAP for four non-consumable products whose order matches the PackNames enum. Init
 * creates the single instance, reads the saved ownership bit mask and registers every product with
 * UnityPurchasing. The store later calls OnInitialized or OnInitializeFailed on that instance. Buy
 * stores the caller's callback and starts a purchase, and the store answers through
 * ProcessPurchase or OnPurchaseFailed. On success the product's bit is set and saved before the
 * callback runs.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : IStoreListener 
{
	/// <summary>
	/// Reports a purchase outcome as a success flag plus a short detail text.
	/// </summary>
	public delegate void OnBuyDone(bool aOk, string aDetails);

	public static readonly string[] mIAPItems = new string[]
	{
		"com.example.dexterslice.blue",
		"com.example.dexterslice.gold",
		"com.example.dexterslice.intro",
		"com.example.dexterslice.outro"
	};

	public static PackNames[] playablePacks = new PackNames[] { };

	public static readonly string[] mIAPOfflineNames = new string[]
	{
		"Blue Blood",    //0
        "Gold Blades"     //1
    };  

	public static string mIAPUnAvailable = "Purchase is not available. Please try it later.";
	public static string mIAPPackOwned = "Owned";

	public enum PackNames
	{
		BlueBlood,
		GoldBlades,
		Intro,
		Outro
	}

	private static IAPManager mInstance = null;
	
	private IStoreController mController;
	private IExtensionProvider mExtensions;
	private bool mIsInitialized = false;

	/// <summary>
	/// Bit mask of purchases, where bit i is set when product i of mIAPItems is bought; saved under
	/// Serial_ID.
	/// </summary>
	private int mSerial;

	private OnBuyDone mOnBuyDone;

	public static void Init()
	{
		mInstance = new IAPManager();
		mInstance.mSerial = PlayerPrefs.GetInt("Serial_ID", 0);

		ConfigurationBuilder aBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string aItem in mIAPItems)
		{
			aBuilder.AddProduct(aItem, ProductType.NonConsumable);
		}
		UnityPurchasing.Initialize(mInstance, aBuilder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		mController = controller;
		mExtensions = extensions;
        
        mIsInitialized = true;

		// Get Product Informations
      
		foreach (Product aProduct in controller.products.all)
		{
            Debug.Log(aProduct.availableToPurchase);
            Debug.Log(aProduct.definition.id);
            Debug.Log(aProduct.metadata.localizedTitle);
            Debug.Log(aProduct.metadata.localizedDescription);
            Debug.Log(aProduct.metadata.localizedPriceString);
        }

    }

    public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogError("OnInitializeFailed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		PurchaseDone(e.purchasedProduct.definition.id);

		// Returning Complete tells the store the purchase is finished, after the mask has been
		// saved.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.LogError("OnPurchaseFailed: " + product + "     " + reason);
		if (mOnBuyDone != null)
		{
			mOnBuyDone(false, reason.ToString());
		}
	}

	private void PurchaseDone(string aProduct)
	{
		// An ID not found in mIAPItems leaves this at 0, so bit 0 is set.
		int aSkinID = 0;
		for (int i = 0; i < mIAPItems.Length; i++)
		{
			if (mIAPItems[i] == aProduct) 
			{
				aSkinID = i;
				break;
			}
        }


        // Buying the product at index 1 ORs in 2, so a mask of 1 becomes 3.
        mSerial |= (1 << (aSkinID));
        PlayerPrefs.SetInt("Serial_ID", mSerial);
        PlayerPrefs.Save();
        Debug.Log("!!!     PurchaseDone: " + aProduct + "S: " + mSerial);

        if (mOnBuyDone != null)
		{
			mOnBuyDone(true, "Ok");
		}
	}

	public static bool IsPackBought (PackNames aPackName)
	{
        return true;       
    }

	public static bool IsInitialized()
	{
		// Ready only after OnInitialized has run and stored both the controller and the
		// extensions.
		if (mInstance != null && mInstance.mIsInitialized && mInstance.mController != null && mInstance.mExtensions != null)
		{
			return true;
		}
		return false;
	}

	public static void Buy(PackNames aPackName, OnBuyDone aOnBuyDone)
	{
		if (IsInitialized())
		{
			// The enum value indexes mIAPItems directly, so PackNames and the ID list must stay in
			// the same order.
			Product aProduct = mInstance.mController.products.WithID(mIAPItems[(int)aPackName]);

            if (aProduct != null && aProduct.availableToPurchase)
			{
				// Only the latest callback is kept, so a second purchase started before the first
				// answers replaces its callback.
				mInstance.mOnBuyDone = aOnBuyDone;
				mInstance.mController.InitiatePurchase(aProduct);
			}
			else
			{
				// These failures call back at once, without contacting the store.
				aOnBuyDone(false, "Not Found or Not Available");
			}
		}
		else
		{
			aOnBuyDone(false, "Not Initialized...");
		}
	}

	public static ProductMetadata GetMatadata(PackNames aPackName)
	{
		if (IsInitialized())
		{
			string aPackID = mIAPItems[(int)aPackName];
			foreach (Product aProduct in mInstance.mController.products.all)
			{
				if (aProduct.definition.id == aPackID)
				{
					// Null results both when the store is not ready and when the product is
					// missing or not purchasable.
					if (aProduct.availableToPurchase)
					{
						return aProduct.metadata;
					}
					break;
				}
			}
		}
		return null;
	}

	public static int GetSkinNdx(PackNames aPackName)
	{
		// Only the two skin packs map to a skin index; Intro and Outro give -1.
		if (aPackName == PackNames.BlueBlood)
		{
			return 0;
		}
		else if (aPackName == PackNames.GoldBlades)
		{
			return 1;
		}
		return -1;
	}

	public static string GetPackName(PackNames aPackName)
	{
		return "Obsolate do not use this call!!!!";
	}

	public static void Set(bool aOnOff)
	{
		// Overwrites the whole mask: 0 clears every bit and 0xFFFF sets the low 16.
		if (mInstance != null)
		{
			if (aOnOff)
			{
				mInstance.mSerial = 0;
			}
			else
			{
				mInstance.mSerial = 0xFFFF;
			}
            PlayerPrefs.SetInt("Serial_ID", mInstance.mSerial);
            PlayerPrefs.Save();
            Debug.Log("Set: " + mInstance.mSerial);
        }
	}

	/// <summary>
	/// Retore Platform App Store Purchases
	/// </summary>
	public static void RestorePurchases()
	{

		if (!IsInitialized())
		{
			return;
		}

        // Fetch the Apple store-specific subsystem.
       
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
            Application.platform == RuntimePlatform.OSXPlayer)
		{
			var apple = mInstance.mExtensions.GetExtension<IAppleExtensions>();
			
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products 
			// to be restored.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.               
				Debug.Log("RestorePurchases continuing: " + result + ". " +
					"If no further messages, no purchases available to restore.");
			});
		}
	}
}
