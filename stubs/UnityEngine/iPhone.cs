// Stand-in for Unity 3's device API (the iPhone* classes, which Unity 3's Android player also serves):
// orientation, reachability and the full-screen movie player, which prints the movie it would play.
using System;

namespace UnityEngine {
	public enum iPhoneOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum iPhoneScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }
	public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }
	public enum iPhoneMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class iPhoneInput {
		public static iPhoneOrientation orientation = iPhoneOrientation.LandscapeLeft;
	}

	public static class iPhoneSettings {
		public static iPhoneScreenOrientation screenOrientation = iPhoneScreenOrientation.LandscapeLeft;
		public static iPhoneNetworkReachability internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
	}

	public static class iPhoneUtils {
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode) {
			Console.WriteLine("[movie] " + path);
		}
	}
}
