// Stand-in for the engine's ad service: no ads are shown. Once initialized it is ready, in the test
// mode it was given, and a shown ad reports Finished; before that, Failed.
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
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; internal set; }
		/// <summary>Whether the service serves only test ads, as Initialize was told.</summary>
		public static bool testMode { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Advertisement.testMode = testMode;
		}
		public static bool IsReady() { return isInitialized; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			showOptions.resultCallback?.Invoke(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
