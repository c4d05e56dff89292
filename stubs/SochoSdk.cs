// Stand-in for the ad SDK: a video ad counts as watched at once.
using System;

namespace kingdom
{
	public static class SochoSdk
	{
		public static void ShowVideoAd(Action onFinish)
		{
			Console.WriteLine("SochoSdk: video watched");
			if (onFinish != null)
				onFinish();
		}
	}
}
