/*
 * Wraps Unity's scene loading behind a SceneId enum, mapping each id to its scene name by
 * position. It also keeps one data object per scene id for that scene to read after it loads.
 */
using System.Collections.Generic;

namespace Saga
{
    /// <summary>Loads the game's scenes and keeps the data each one is given.</summary>
    public class SceneManager
    {
        public enum SceneId
        {
            HOME,
            QUEST_BATTLE,
            CRUSADE,
            SHOP,
        }

        /// <summary>
        /// Indexed by the enum's value, so the order here must match SceneId: CRUSADE (2) loads
        /// Crusade.
        /// </summary>
        private static readonly string[] sceneNames = { "Home", "QuestBattle", "Crusade", "Shop" };
        private static SceneManager instance;
        private Dictionary<SceneId, object> sceneData = new Dictionary<SceneId, object>();

        public static SceneManager Instance
        {
            get { return instance ?? (instance = new SceneManager()); }
        }

        public bool LoadScene(SceneId _id, object _data)
        {
            // Null data leaves any data stored earlier for that scene in place, and reading it
            // with LoadSceneData never removes it.
            if (_data != null)
            {
                StoreSceneData(_id, _data);
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneNames[(int)_id]);
            return true;
        }

        public object LoadSceneData(SceneId _id)
        {
            return sceneData.TryGetValue(_id, out var data) ? data : null;
        }

        public void StoreSceneData(SceneId _id, object _data)
        {
            sceneData[_id] = _data;
        }
    }
}
