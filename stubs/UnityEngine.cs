// Stand-in for the Unity engine, a host program that is not rebuilt here: objects and their behaviours' life cycle,
// the frame loop with coroutines, time, randomness, player prefs and the log. Only what the scripts, the example
// and the tests call. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		private readonly List<Component> mComponents = new List<Component>();

		public GameObject(string aName)
		{
			name = aName;
			Engine.mObjects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		internal IEnumerable<MonoBehaviour> Behaviours => mComponents.OfType<MonoBehaviour>().ToList();

		public T AddComponent<T>() where T : Component, new()
		{
			T aComponent = new T();
			aComponent.gameObject = this;
			mComponents.Add(aComponent);
			if (activeSelf && aComponent is MonoBehaviour aBehaviour)
			{
				aBehaviour.Enable();
			}
			return aComponent;
		}

		public T GetComponent<T>() where T : Component
		{
			return mComponents.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool aActive)
		{
			if (aActive == activeSelf)
			{
				return;
			}
			activeSelf = aActive;
			foreach (MonoBehaviour aBehaviour in Behaviours)
			{
				if (aActive)
				{
					aBehaviour.Enable();
				}
				else
				{
					aBehaviour.Call("OnDisable");
				}
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component
	{
		private bool mAwoken;
		internal bool mStarted;
		internal readonly List<IEnumerator> mCoroutines = new List<IEnumerator>();

		// Runs the coroutine up to its first yield at once; `yield return null` then waits one frame.
		public void StartCoroutine(IEnumerator aRoutine)
		{
			if (aRoutine.MoveNext())
			{
				mCoroutines.Add(aRoutine);
			}
		}

		public void StopCoroutine(IEnumerator aRoutine)
		{
			mCoroutines.Remove(aRoutine);
		}

		internal void Enable()
		{
			if (!mAwoken)
			{
				mAwoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		// The scripts declare their messages private, so they are found by name.
		internal void Call(string aMessage)
		{
			GetType().GetMethod(aMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	// The engine's part: the scene's objects and the frame loop, called by the example and the tests.
	public static class Engine
	{
		internal static readonly List<GameObject> mObjects = new List<GameObject>();

		// As loading an empty scene: what was made before stops running, the clock starts at 0.
		public static void NewScene()
		{
			mObjects.Clear();
			Resources.mLoaded.Clear();
			Time.time = 0;
		}

		public static void Frame(float aDeltaTime)
		{
			Time.deltaTime = aDeltaTime;
			Time.time += aDeltaTime;
			var aDue = Active().Select(aBehaviour => (aBehaviour, aBehaviour.mCoroutines.ToArray())).ToList();
			foreach (MonoBehaviour aBehaviour in Active().Where(aBehaviour => !aBehaviour.mStarted))
			{
				aBehaviour.mStarted = true;
				aBehaviour.Call("Start");
			}
			foreach (MonoBehaviour aBehaviour in Active())
			{
				aBehaviour.Call("Update");
			}
			foreach (var (aBehaviour, aRoutines) in aDue.Where(aPair => aPair.aBehaviour.gameObject.activeSelf))
			{
				foreach (IEnumerator aRoutine in aRoutines)
				{
					if (aBehaviour.mCoroutines.Contains(aRoutine) && !aRoutine.MoveNext())
					{
						aBehaviour.mCoroutines.Remove(aRoutine);
					}
				}
			}
			foreach (MonoBehaviour aBehaviour in Active())
			{
				aBehaviour.Call("LateUpdate");
			}
		}

		private static List<MonoBehaviour> Active()
		{
			return mObjects.Where(aObject => aObject.activeSelf).SelectMany(aObject => aObject.Behaviours).ToList();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Random
	{
		private static readonly System.Random mRandom = new System.Random();

		// Both ends included.
		public static float Range(float aMin, float aMax)
		{
			return aMin + (aMax - aMin) * (float)(mRandom.Next(int.MaxValue) / (double)(int.MaxValue - 1));
		}

		// The upper end left out.
		public static int Range(int aMin, int aMax)
		{
			return mRandom.Next(aMin, aMax);
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> mInts = new Dictionary<string, int>();

		public static int GetInt(string aKey, int aDefault)
		{
			return mInts.TryGetValue(aKey, out int aValue) ? aValue : aDefault;
		}

		public static void SetInt(string aKey, int aValue)
		{
			mInts[aKey] = aValue;
		}

		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			mInts.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object aMessage)
		{
			Console.WriteLine(aMessage);
		}

		public static void LogError(object aMessage)
		{
			Console.WriteLine("Error: " + aMessage);
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		OSXPlayer,
		IPhonePlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
