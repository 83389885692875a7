// Stand-ins for the plug-ins the scripts call: Unity Ads (never supported, never ready), NGUI's
// TweenScale/UITweener (scales the object over the duration), the Android plug-in's AndroidToast
// (prints the toast on standard output) and AndroidAdMobController (counts the requests, shows
// nothing).
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		/// <summary>
		/// Fixed at false in this stub, whereas Unity Ads reports true on the platforms it
		/// supports.
		/// </summary>
		public static bool isSupported { get { return false; } }
		public static bool isInitialized { get { return false; } }
		public static void Initialize(string gameId, bool testMode) { }
		public static bool IsReady(string placementId) { return false; }
	}
}

namespace UnityEngine {
	public class UITweener : MonoBehaviour {
		public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
		public enum Style { Once, Loop, PingPong }
		public Method method = Method.Linear;
		public Style style = Style.Once;
		public float duration = 1f;
		protected float elapsed;

		protected float Factor() {
			float t = Mathf.Clamp01(duration <= 0 ? 1f : elapsed / duration);
			if (method == Method.EaseIn) return t * t;
			if (method == Method.EaseOut) return 1f - (1f - t) * (1f - t);
			if (method == Method.EaseInOut) return t < 0.5f ? 2 * t * t : 1f - 2 * (1f - t) * (1f - t);
			return t;
		}
	}

	public class TweenScale : UITweener {
		public Vector3 from, to;

		public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
			TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
			tween.from = go.transform.localScale;
			tween.to = scale;
			tween.duration = duration;
			tween.elapsed = 0f;
			tween.enabled = true;
			if (duration <= 0f) { go.transform.localScale = scale; tween.enabled = false; }
			return tween;
		}

		void Update() {
			elapsed += Time.deltaTime;
			transform.localScale = from + (to - from) * Factor();
			// Loop and PingPong both restart from the start value here; NGUI's PingPong plays back
			// toward it instead.
			if (elapsed >= duration) {
				if (style == Style.Once) enabled = false;
				else elapsed = 0f;
			}
		}
	}
}

public static class AndroidToast {
	public static void ShowToastNotification(string message, int duration) { Console.WriteLine("[toast] " + message); }
}

public class AndroidAdMobController {
	public static readonly AndroidAdMobController instance = new AndroidAdMobController();
	public int interstitialRequests;
	public void StartInterstitialAd() { interstitialRequests++; }
}
