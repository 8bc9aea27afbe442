using UnityEngine;

namespace SmartBeat
{
	public class SmartBeatBehaviour : MonoBehaviour
	{
		// AppKey Configuration
		private const string APP_KEY = "YOUR_SMARTBEAT_APP_KEY";
		
		private void Awake ()
		{
			// Initialization runs first with the key and the enabled flag; logging is turned on
			// only afterwards by init().
			SmartBeat.init(APP_KEY, enabled());
			init();
		}

		private void init ()
		{
			SmartBeat.enableLog();
		}

		private bool enabled ()
		{
			return true;
		}
		
		private void OnApplicationPause(bool pauseStatus)
		{
			// Unity passes true on pause and false on resume.
			SmartBeat.onPause(pauseStatus);
		}
		
		public void SetUserId(string id)
		{
			// Empty ids are skipped, but a null id still passes this check.
			if (id != string.Empty) {
				SmartBeat.setUserId(id);
			}
		}
		
	}

	public class SmartBeatIOSBinding
	{
	}
}
