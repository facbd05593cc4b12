// Stand-in for the GameAnalytics SDK: a progression event is only logged; the service is not rebuilt.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start
	}

	public class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
		{
			Debug.Log("GameAnalytics " + status + " " + progression01 + " " + progression02 + " " + progression03 + " " + score);
		}
	}
}
