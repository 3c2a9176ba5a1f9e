/*
 * Checks IAPManager: it starts when the example scene's Game wakes, answers purchases unpaid
 * unless UnityPurchasing.TestPays is set, and keeps bought packs in the Serial_ID pref. The last
 * two tests drive the IAP test screen's dropdown, button and texts as a player would.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static IAPManager.PackNames;

public class IAPTests : SceneTest
{
	/// <summary>
	/// The last answer handed to Buy's callback: success, then its details.
	/// </summary>
	private (bool, string) mAnswer;

	private void Buy(IAPManager.PackNames aPack)
	{
		IAPManager.Buy(aPack, (aOk, aDetails) => mAnswer = (aOk, aDetails));
	}

	[Fact]
	public void GameStartsTheStoreWhichLogsItsProductsAndAnswersForThem()
	{
		Assert.False(IAPManager.IsInitialized());
		new ExampleScene();
		Assert.True(IAPManager.IsInitialized());
		Assert.All(IAPManager.mIAPItems, aId => Assert.Contains(aId, mLog.ToString()));
		Assert.Equal(IAPManager.mIAPItems[1], IAPManager.GetMatadata(GoldBlades).localizedTitle);
		// GetSkinNdx for the four pack names in their declared order.
		Assert.Equal(new[] { 0, 1, -1, -1 }, Enum.GetValues<IAPManager.PackNames>().Select(IAPManager.GetSkinNdx));
		Assert.True(IAPManager.IsPackBought(Intro));
		Assert.Equal("Obsolate do not use this call!!!!", IAPManager.GetPackName(Intro));
	}

	[Fact]
	public void BuyingAnswersUnpaidUntilPaidThenSavesThePacksBit()
	{
		Buy(BlueBlood);
		// Without a store the answer comes at once, inside Buy.
		Assert.Equal((false, "Not Initialized..."), mAnswer);
		PlayerPrefs.SetInt("Serial_ID", 2);
		new ExampleScene();
		Buy(BlueBlood);
		Assert.Equal((false, "PaymentDeclined"), mAnswer);
		Assert.Equal(2, PlayerPrefs.GetInt("Serial_ID", 0));

		UnityPurchasing.TestPays = true;
		Buy(BlueBlood);
		Assert.Equal((true, "Ok"), mAnswer);
		// The paid BlueBlood purchase adds its bit to the 2 set before, giving 3; the declined one
		// left the 2 as it was.
		Assert.Equal(3, PlayerPrefs.GetInt("Serial_ID", 0));
		IAPManager.Set(false);
		Assert.Equal(0xFFFF, PlayerPrefs.GetInt("Serial_ID", 0));
		IAPManager.Set(true);
		Assert.Equal(0, PlayerPrefs.GetInt("Serial_ID", 0));
	}

	[Fact]
	public void RestorePurchasesAsksTheAppleStoreOnlyOnApplePlatforms()
	{
		new ExampleScene();
		IAPManager.RestorePurchases();
		Assert.DoesNotContain("RestorePurchases continuing", mLog.ToString());
		Application.platform = RuntimePlatform.IPhonePlayer;
		IAPManager.RestorePurchases();
		Assert.Contains("RestorePurchases continuing: True", mLog.ToString());
	}

	[Fact]
	public void TestScreenListsTheItemsShowsTheStateAndBuysTheChosenOne()
	{
		ExampleScene aScene = new ExampleScene();
		// At 27 frames the screen has not shown any state yet; by 33 it shows Initialized.
		Run(0.9f);
		Assert.Equal(IAPManager.mIAPItems, aScene.mDropdown.options.Select(aOption => aOption.text));
		Assert.Null(aScene.mIAPState.text);
		Run(0.2f);
		Assert.Equal("Initialized", aScene.mIAPState.text);

		UnityPurchasing.TestPays = true;
		aScene.mDropdown.onValueChanged.Invoke(1);
		aScene.mBuyButton.onClick.Invoke();
		Assert.EndsWith("\nBuy Done: True>>>Ok", aScene.mLog.text);
		Assert.Equal(2, PlayerPrefs.GetInt("Serial_ID", 0));
	}

	[Fact]
	public void TestScreenShowsErrorWithoutAStoreAndLooksAgainEveryTwoSeconds()
	{
		ExampleScene aScene = new ExampleScene();
		StopStore();
		Run(1.1f);
		Assert.Equal("Error", aScene.mIAPState.text);
		IAPManager.Init();
		Run(1.7f);
		Assert.Equal("Error", aScene.mIAPState.text);
		Run(0.3f);
		// The screen looks at 33 frames and again at 93, so the store that starts at 84 frames
		// shows only at the 3.1-second look.
		Assert.Equal("Initialized", aScene.mIAPState.text);
	}
}
