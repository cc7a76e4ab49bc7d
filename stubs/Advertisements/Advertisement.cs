// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad service that plays nothing and reports a set result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// The stand-in's own knobs, for tests and the host: whether an ad is ready once initialized,
		// and the result every shown ad reports.
		public static bool StandInReady = true;
		public static ShowResult StandInResult = ShowResult.Finished;

		private static bool _initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string appId, bool testMode)
		{
			_initialized = true;
		}

		public static bool IsReady()
		{
			return _initialized && StandInReady;
		}

		public static bool IsReady(string zoneId)
		{
			return IsReady();
		}

		// The ad "plays" for one frame: the result reaches the callback on the next Update, as a real
		// ad reports it after the call returns.
		public static void Show(string zoneId, ShowOptions options)
		{
			GameObject go = new GameObject("Advertisement");
			Object.DontDestroyOnLoad(go);
			go.AddComponent<AdvertisementPlayer>()._options = options;
		}
	}

	internal class AdvertisementPlayer : MonoBehaviour
	{
		internal ShowOptions _options;

		private void Update()
		{
			Object.Destroy(gameObject);
			if (_options != null && _options.resultCallback != null) _options.resultCallback(Advertisement.StandInResult);
		}
	}
}
