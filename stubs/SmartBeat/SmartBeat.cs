// Stand-in for the SmartBeat crash-report service's plug-in (not the service): it logs each call,
// so a run shows what reached it.
using UnityEngine;

namespace SmartBeat
{
	public static class SmartBeat
	{
		public static void init(string appKey, bool enabled)
		{
			Debug.Log("SmartBeat.init(" + appKey + ", " + enabled + ")");
		}

		public static void enableLog()
		{
			Debug.Log("SmartBeat.enableLog()");
		}

		public static void onPause(bool pause)
		{
			Debug.Log("SmartBeat.onPause(" + pause + ")");
		}

		public static void setUserId(string userId)
		{
			Debug.Log("SmartBeat.setUserId(" + (userId ?? "null") + ")");
		}
	}
}
