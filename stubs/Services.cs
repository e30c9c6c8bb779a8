// Stand-ins for the ad and analytics plug-ins (UnityAdsHelper, GoogleAnalyticsV3) and for the
// Java class that AndroidBridge.cs calls. No ad is shown and nothing is sent: each keeps what it
// was asked, for the host to see.
using System.Collections.Generic;

public static class UnityAdsHelper {
	// host: the zones of the ads shown
	public static List<string> shown = new List<string> ();

	public static void ShowAd (string zone, bool handleFinished) { shown.Add (zone); }
}

public class GoogleAnalyticsV3 {
	public static GoogleAnalyticsV3 instance = new GoogleAnalyticsV3 ();
	// host: the events logged, as "category/action/label/value"
	public List<string> events = new List<string> ();

	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) {
		events.Add (eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	}
}

namespace com.sylanor.androidbridge {
	// Counts the play sessions it tracks.
	public static class Bridge {
		static int sessions, tracked;

		public static int TrackPlaySession () { return tracked = ++sessions; }

		public static int StopTrackPlaySession () {
			int stopped = tracked;
			tracked = 0;
			return stopped;
		}
	}
}
