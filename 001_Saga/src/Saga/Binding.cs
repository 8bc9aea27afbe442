using System.Runtime.InteropServices;
using UnityEngine;

namespace Saga {
    /// <summary>
    /// Thin static wrappers over functions linked into the player binary itself via "__Internal".
    /// </summary>
    public class Binding {

        [DllImport("__Internal")]
        private static extern string _CurrentLanguage();
        [DllImport("__Internal")]
        private static extern string _CurrentTimeZoneName();

        [DllImport("__Internal")]
        private static extern string _CurrentLocale();

        [DllImport("__Internal")]
        private static extern void _SetClipBoard(string _string);

        [DllImport("__Internal")]
        private static extern bool _SchemeAvailable(string _scheme);

        public static string CurrentLanguage() {
            // Only the macOS editor is excluded, so any other editor or a build without these
            // native symbols still calls into "__Internal".
            if (Application.platform != RuntimePlatform.OSXEditor)
            	return _CurrentLanguage();
        	return string.Empty;
        }

        public static string CurrentTimeZoneName() {
            if (Application.platform != RuntimePlatform.OSXEditor)
            	return _CurrentTimeZoneName();
        	return string.Empty;
        }

        public static string CurrentLocale() {
            if (Application.platform != RuntimePlatform.OSXEditor)
            	return _CurrentLocale();
            return string.Empty;
        }

        /// <summary>
        /// Unlike the other wrappers, this has no editor check, so the native call is made on every
        /// platform, including the macOS editor.
        /// </summary>
        public static void SetClipBoard(string _string) {
            _SetClipBoard(_string);
        }

        public static bool SchemeAvailable(string _scheme) {
            if (Application.platform != RuntimePlatform.OSXEditor)
            	return _SchemeAvailable(_scheme);
            return false;
        }

    }

}
