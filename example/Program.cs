// The start: loads the scene, runs thirty seconds of game time at 30 frames a second, presses the Buy button once
// as a player would, and prints the engine's log, the clip that MainUI plays and the IAP test screen's texts.
using System;
using UnityEngine;

ExampleScene aScene = new ExampleScene();
for (int aFrame = 0; aFrame < 900; aFrame++)
{
	if (aFrame == 150)
	{
		aScene.mBuyButton.onClick.Invoke();
	}
	Engine.Frame(1f / 30);
}
Console.WriteLine("MainUI plays: " + MainUI.SP.gameObject.GetComponent<AudioSource>().clip.name);
Console.WriteLine("IAP state: " + aScene.mIAPState.text);
Console.WriteLine("IAP log:" + aScene.mLog.text);
