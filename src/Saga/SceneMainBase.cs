/*
 * Registers a packet handler from Network when the scene object starts and unregisters it in
 * Dispose, which OnDestroy calls. A scene's handler is thus registered only while its object
 * lives.
 */
using UnityEngine;

namespace Saga
{
    /// <summary>
    /// Base of each scene's main object: receives the server's replies while the scene lives.
    /// </summary>
    public abstract class SceneMainBase : MonoBehaviour
    {
        private SessionBase.EventHandler packetHandler;

        public abstract string GetTutorialName();

        protected virtual void Start()
        {
            packetHandler = Network.Instance.GetPacketHandler(this);
            Network.Instance.RegisterPacketHandler(packetHandler);
        }

        /// <summary>
        /// An override calls base, or the handler stays registered.
        /// </summary>
        public virtual void Dispose()
        {
            Network.Instance.UnregisterPacketHandler(packetHandler);
        }

        private void OnDestroy()
        {
            Dispose();
        }

        public virtual void PressBackButton()
        {
            SceneManager.Instance.LoadScene(SceneManager.SceneId.HOME, null);
        }
    }
}
