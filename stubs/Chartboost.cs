// Plain stand-in for the Chartboost plug-in's interstitials: no network and no ad; caching succeeds on
// the next frame, as a download would, and a shown interstitial is printed and counted for the host.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() { return "Default"; }
	}

	public enum CBImpressionError { Internal, NoAdFound }

	public static class Chartboost
	{
		public static int shown; // host
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		public static void cacheInterstitial(CBLocation location)
		{
			Host.Later(delegate { if (didCacheInterstitial != null) didCacheInterstitial(location); });
		}

		public static void showInterstitial(CBLocation location)
		{
			shown++;
			Console.WriteLine("Chartboost interstitial shown at " + location);
		}
	}
}
