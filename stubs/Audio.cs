// Stand-in for the Unity engine's audio and Resources: clips are read from the Resources folder beside the build's
// output, one for each .wav file; a source plays in game time and sounds nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum AudioDataLoadState
	{
		Unloaded,
		Loaded
	}

	public class AudioClip
	{
		public string name { get; internal set; }
		public float length { get; internal set; }
		// Off, as the voices are imported: their data is loaded when asked for.
		public bool preloadAudioData;
		public AudioDataLoadState loadState { get; private set; }

		public bool LoadAudioData()
		{
			loadState = AudioDataLoadState.Loaded;
			return true;
		}

		public bool UnloadAudioData()
		{
			loadState = AudioDataLoadState.Unloaded;
			return true;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		private float mVolume = 1;
		private bool mPlaying;
		private float mStartTime;

		public float volume
		{
			get { return mVolume; }
			set { mVolume = Math.Clamp(value, 0, 1); }
		}

		public bool isPlaying => mPlaying && clip != null && (loop || Time.time - mStartTime < clip.length);

		public void Play()
		{
			mPlaying = true;
			mStartTime = Time.time;
		}

		public void Stop()
		{
			mPlaying = false;
		}
	}

	public static class Resources
	{
		// One clip for each file, as the engine hands out one object for each asset, until a new scene.
		internal static readonly Dictionary<string, AudioClip> mLoaded = new Dictionary<string, AudioClip>();

		public static T[] LoadAll<T>(string aPath) where T : AudioClip
		{
			string aFolder = Path.Combine(AppContext.BaseDirectory, "Resources", aPath);
			if (!Directory.Exists(aFolder))
			{
				return new T[0];
			}
			return Directory.GetFiles(aFolder, "*.wav").OrderBy(aFile => aFile, StringComparer.Ordinal).Select(aFile => (T)Read(aFile)).ToArray();
		}

		public static T Load<T>(string aPath) where T : AudioClip
		{
			string aFile = Path.Combine(AppContext.BaseDirectory, "Resources", aPath + ".wav");
			return File.Exists(aFile) ? (T)Read(aFile) : null;
		}

		private static AudioClip Read(string aFile)
		{
			if (!mLoaded.TryGetValue(aFile, out AudioClip aClip))
			{
				// The canonical wav header: bytes a second at 28, the size of the samples at 40.
				byte[] aHeader = new byte[44];
				using (FileStream aStream = File.OpenRead(aFile))
				{
					aStream.ReadExactly(aHeader);
				}
				aClip = new AudioClip { name = Path.GetFileNameWithoutExtension(aFile), length = BitConverter.ToInt32(aHeader, 40) / (float)BitConverter.ToInt32(aHeader, 28) };
				mLoaded[aFile] = aClip;
			}
			return aClip;
		}
	}
}
