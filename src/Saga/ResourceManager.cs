/*
 * Loads assets by path with Resources.Load and keeps each one in a dictionary keyed by path, so
 * Fetch can hand it out later. Singleton makes one instance of a type on first read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Saga
{
    public enum AssetType
    {
        SPRITE,
        COMMON,
    }

    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get { return instance ?? (instance = new T()); }
        }
    }

    public class ResourceManager
    {
        private Dictionary<string, UnityEngine.Object> keptAssets = new Dictionary<string, UnityEngine.Object>();

        /// <summary>
        /// Loads the asset and hands it to the callback; with _unload it is not kept after the
        /// callback, else Fetch returns it.
        /// </summary>
        public void GetAssetBundle(string _path, AssetType _type, bool _unload, Action<UnityEngine.Object> _callback)
        {
            var asset = _type == AssetType.SPRITE ? Resources.Load<Sprite>(_path) : Resources.Load(_path);
            // The asset is kept before the callback runs, so the callback can Fetch it. Loading
            // the same path again replaces the entry.
            keptAssets[_path] = asset;
            _callback(asset);
            if (_unload)
            {
                keptAssets.Remove(_path);
                UnityEngine.Object.Destroy(asset);
            }
        }

        public T Fetch<T>(string _path) where T : UnityEngine.Object
        {
            // Null when the path is not kept or the asset is not a T.
            return keptAssets.TryGetValue(_path, out var asset) ? asset as T : null;
        }
    }
}
