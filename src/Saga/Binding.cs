/*
 * Exposes the device's language, time zone name, locale, clipboard writing and URL scheme checks,
 * all implemented natively. Each public method calls its native counterpart only on the iPhone
 * player; elsewhere it returns an empty string or false, or does nothing.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Saga {
    /// <summary>
    /// Thin static wrappers over functions linked into the player binary itself via "__Internal".
    /// </summary>
    public class Binding {

        /// <summary>
        /// These externs must be reached only through the platform-guarded wrappers, because
        /// "__Internal" symbols are resolved inside the player binary and are absent elsewhere.
        /// </summary>
        [DllImport("__Internal")]
        private static extern string _CurrentLanguage();
        [DllImport("__Internal")]
        private static extern string _CurrentTimeZoneName();

        [DllImport("__Internal")]
        private static extern string _CurrentLocale();

        [DllImport("__Internal")]
        private static extern void _SetClipBoard(string _text);

        [DllImport("__Internal")]
        private static extern bool _SchemeAvailable(string _scheme);

        public static string CurrentLanguage() {
            // Only the iOS player links these native symbols; editors and other builds get an
            // empty value.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            	return _CurrentLanguage();
        	return string.Empty;
        }

        public static string CurrentTimeZoneName() {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            	return _CurrentTimeZoneName();
        	return string.Empty;
        }

        public static string CurrentLocale() {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            	return _CurrentLocale();
            return string.Empty;
        }

        /// <summary>
        /// Off iOS the text is silently dropped, and callers get no signal that the clipboard was
        /// left unchanged.
        /// </summary>
        public static void SetClipBoard(string _text) {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            	_SetClipBoard(_text);
        }

        /// <summary>
        /// A false result means either that the scheme is not handled or that the app is not
        /// running on iOS.
        /// </summary>
        public static bool SchemeAvailable(string _scheme) {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            	return _SchemeAvailable(_scheme);
            return false;
        }

    }

}
