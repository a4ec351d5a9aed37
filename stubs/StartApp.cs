// Stand-in for the StartApp ad SDK's Unity wrapper: no ads are fetched or shown, each call is
// reported. No ad takes the back key unless a test sets adTakesBackKey.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static bool adTakesBackKey;

		public static void loadAd ()
		{
			StandIn.Report ("StartApp loadAd");
		}

		public static void showSplash ()
		{
			StandIn.Report ("StartApp showSplash");
		}

		public static bool onBackPressed (string gameObjectName)
		{
			StandIn.Report ("StartApp onBackPressed(" + gameObjectName + ")");
			return adTakesBackKey;
		}
	}
}
