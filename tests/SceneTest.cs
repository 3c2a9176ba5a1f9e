/*
 * Resets the engine's shared static state before each test and runs game time in whole frames.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, empty player prefs, a store that has not started and the engine's log caught.
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter mLog = new StringWriter();
	private readonly TextWriter mConsole = Console.Out;

	protected SceneTest()
	{
		Engine.NewScene();
		PlayerPrefs.DeleteAll();
		Screen.width = 1280;
		Screen.height = 720;
		Application.platform = RuntimePlatform.LinuxPlayer;
		UnityPurchasing.TestPays = false;
		MainUI.mLastStageName = MainUI.mAnalyticsLastStageName = "Stage1";
		StopStore();
		Console.SetOut(mLog);
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
	}

	protected static void StopStore()
	{
		// Clears IAPManager's private static mInstance by name, so renaming that field breaks
		// every test.
		typeof(IAPManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	protected static void Run(float aSeconds)
	{
		// Runs round(seconds × 30) frames, at least one: Run(0) is one frame, Run(1.4f) is 42.
		for (int aFrame = 0; aFrame < Math.Max(1, Math.Round(aSeconds * 30)); aFrame++)
		{
			Engine.Frame(1f / 30);
		}
	}
}
