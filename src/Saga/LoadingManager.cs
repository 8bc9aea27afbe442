/*
 * Keeps one persistent LoadingManager object holding two hidden black Image layers. One is a
 * loading overlay whose alpha the caller sets. The other is a curtain that a coroutine thins from
 * opaque to clear over a given time and then hides.
 */
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace Saga
{
    /// <summary>The loading overlay and the fade curtain, kept over every scene.</summary>
    public class LoadingManager : MonoBehaviour
    {
        private static LoadingManager instance;
        private Image loading;
        private Image curtain;

        public static LoadingManager Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("LoadingManager");
                    DontDestroyOnLoad(go);
                    // AddComponent runs Awake at once on this active object, so both layers exist
                    // before Instance returns.
                    instance = go.AddComponent<LoadingManager>();
                }
                return instance;
            }
        }

        private void Awake()
        {
            loading = Layer("Loading");
            curtain = Layer("Fade");
        }

        private Image Layer(string _name)
        {
            var go = new GameObject(_name, typeof(Image));
            go.transform.SetParent(transform, false);
            go.SetActive(false);
            return go.GetComponent<Image>();
        }

        public void ShowLoading(float _alpha)
        {
            // Alpha 1 covers everything behind a black overlay; smaller values only dim it.
            loading.color = new Color(0, 0, 0, _alpha);
            loading.gameObject.SetActive(true);
        }

        public void HideLoading()
        {
            loading.gameObject.SetActive(false);
        }

        /// <summary>Fades the curtain out over _time seconds; unless _keepLoading, the loading overlay goes too.</summary>
        public void FadeIn(float _time, bool _keepLoading)
        {
            if (!_keepLoading)
            {
                HideLoading();
            }
            // The coroutine runs on this persistent object, so the fade goes on across a scene
            // load.
            StartCoroutine(Fade(_time));
        }

        private IEnumerator Fade(float _time)
        {
            var clock = Stopwatch.StartNew();
            curtain.gameObject.SetActive(true);
            // Time comes from a Stopwatch in wall-clock seconds, not frame time: with _time 0.5,
            // the alpha is about 0.5 after 0.25 s. With _time 0 or less, the curtain is hidden in
            // the same step it was shown.
            while (clock.Elapsed.TotalSeconds < _time)
            {
                curtain.color = new Color(0, 0, 0, 1 - (float)(clock.Elapsed.TotalSeconds / _time));
                yield return null;
            }
            curtain.gameObject.SetActive(false);
        }
    }
}
