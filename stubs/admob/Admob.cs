// Stand-in for the admob ad plugin, not the plugin: no network. It keeps which ads are showing,
// by instance name, and prints each call.
using System;
using System.Collections.Generic;

namespace admob
{
	public class AdSize
	{
		public readonly int width, height;

		public AdSize (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public enum AdPosition { TOP_LEFT, BOTTOM_LEFT, MIDDLE_CENTER }

	public class Admob
	{
		static Admob instance;
		public readonly HashSet<string> showing = new HashSet<string> ();
		public int interstitialsShown;

		public static Admob Instance ()
		{
			return instance ?? (instance = new Admob ());
		}

		/// <summary>
		/// The margin and ad unit id are ignored and no ad is requested here, whereas the real
		/// plugin loads an ad for that unit and places it with the margin.
		/// </summary>
		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string adUnitId, string instanceName)
		{
			Show ("banner", size, position, instanceName);
		}

		public void showNativeBannerRelative (AdSize size, AdPosition position, int marginY, string adUnitId, string instanceName)
		{
			Show ("native banner", size, position, instanceName);
		}

		public void removeBanner (string instanceName)
		{
			Remove ("banner", instanceName);
		}

		public void removeNativeBanner (string instanceName)
		{
			Remove ("native banner", instanceName);
		}

		public void showInterstitial ()
		{
			interstitialsShown++;
			Console.WriteLine ("admob: show interstitial");
		}

		void Show (string kind, AdSize size, AdPosition position, string instanceName)
		{
			showing.Add (instanceName);
			Console.WriteLine ("admob: show " + kind + " " + instanceName + " " + size.width + "x" + size.height + " at " + position);
		}

		void Remove (string kind, string instanceName)
		{
			showing.Remove (instanceName);
			Console.WriteLine ("admob: remove " + kind + " " + instanceName);
		}
	}
}
