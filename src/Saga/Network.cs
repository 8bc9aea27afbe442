/*
 * Sends requests to the game server and brings the replies back to the main thread.
 * SessionBase.Send2 posts a PacketMessage from a thread-pool task and then queues it, answered or
 * not, on a concurrent queue. Network, a persistent MonoBehaviour, drains that queue on each
 * Update and hands every reply to every registered handler. GetPacketHandler builds such a handler
 * from an object's PacketDispatch methods, matched on the reply's id, and a POPUP_FAILURE result
 * raises a MessageBox with a localized error text.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using MiniJSON;
using SimpleJSON;
using UnityEngine;

namespace Saga
{
    public enum PacketResult
    {
        SUCCESS,
        POPUP_FAILURE,
    }

    public interface IMessage
    {
        int Id { get; }
        bool IsStateOK { get; }
        Dictionary<string, object> MessageData { get; }
    }

    /// <summary>Marks the method that receives the replies to that packet id.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PacketDispatchAttribute : Attribute
    {
        public int Id { get; private set; }

        public PacketDispatchAttribute(int _id)
        {
            Id = _id;
        }

        /// <summary>
        /// Lets a MESSAGE_TYPE value stand for its number, for example REQUEST_BATTLE_START for
        /// 1103.
        /// </summary>
        public PacketDispatchAttribute(PacketMessage.MESSAGE_TYPE _type) : this((int)_type)
        {
        }
    }

    /// <summary>A request {id, query} and, once answered, its reply {state, data}.</summary>
    public class PacketMessage : IMessage
    {
        public enum MESSAGE_TYPE
        {
            REQUEST_BATTLE_START = 1103,
            REQUEST_BATTLE_END = 1104,
        }

        public int Id { get; private set; }
        public Dictionary<string, object> Query { get; private set; }
        /// <summary>
        /// How many posts Post may make; a fractional count such as 2.5 allows three, since the
        /// loop runs while i is below it.
        /// </summary>
        public float TryCount { get; private set; }
        public int State { get; set; }
        public Dictionary<string, object> MessageData { get; set; }

        public bool IsStateOK
        {
            // State 0 is success. Post leaves -1 when no reply came, and any other number is the
            // one the server sent.
            get { return State == 0; }
        }

        public static PacketMessage Create(int _id, Dictionary<string, object> _query, float _tryCount)
        {
            return new PacketMessage { Id = _id, Query = _query, TryCount = _tryCount };
        }

        public static PacketMessage Create(MESSAGE_TYPE _type, Dictionary<string, object> _query, float _tryCount)
        {
            return Create((int)_type, _query, _tryCount);
        }
    }

    /// <summary>
    /// A connection to a server: posts each packet as JSON over HTTP to the address in the setting
    /// SAGA_SERVER_URL, trying up to its try count; a packet that gets no reply comes back with state -1.
    /// </summary>
    public class SessionBase
    {
        /// <summary>Handles a reply; null when the handler has no method for that id.</summary>
        public delegate PacketResult? EventHandler(IMessage _msg);

        private static readonly HttpClient http = new HttpClient();
        internal ConcurrentQueue<PacketMessage> replies = new ConcurrentQueue<PacketMessage>();

        public void Send2(PacketMessage _msg)
        {
            // Returns at once; the reply arrives later through replies, which only Network.Update
            // reads.
            Task.Run(() => Post(_msg));
        }

        private void Post(PacketMessage _msg)
        {
            var body = Json.Serialize(new Dictionary<string, object> { { "id", _msg.Id }, { "query", _msg.Query } });
            // -1 means no reply yet. It drives the retry loop and is what handlers see if every
            // try fails. MessageData starts empty, so handlers never get null.
            _msg.State = -1;
            _msg.MessageData = new Dictionary<string, object>();
            string error = null;
            // Stops at the first parsed reply whatever its state, so a server error state is not
            // retried; only a thrown exception leads to another try.
            for (int i = 0; i < _msg.TryCount && _msg.State == -1; i++)
            {
                try
                {
                    var url = Environment.GetEnvironmentVariable("SAGA_SERVER_URL");
                    var response = http.PostAsync(url, new StringContent(body)).Result;
                    JSONNode reply = JSON.Parse(response.Content.ReadAsStringAsync().Result);
                    var data = reply["data"];
                    // Every data value is kept as its string form, so numbers and nested JSON
                    // arrive as text, as the login's json_characters does.
                    _msg.MessageData = data.AsObject.GetKeys().ToDictionary(key => key, key => (object)data[key].Value);
                    _msg.State = reply["state"].AsInt;
                }
                catch (Exception e)
                {
                    error = e.GetBaseException().Message;
                }
            }
            if (_msg.State == -1)
            {
                Debug.Log("packet " + _msg.Id + " got no reply: " + error);
            }
            // Queued whether answered or not, so each sent packet is dequeued by Update exactly
            // once.
            replies.Enqueue(_msg);
        }
    }

    /// <summary>
    /// The game's connections. Replies are handed to the registered handlers on the main thread,
    /// once a frame; a handler's POPUP_FAILURE shows a MessageBox.
    /// </summary>
    public class Network : MonoBehaviour
    {
        private static Network instance;
        private List<SessionBase.EventHandler> handlers = new List<SessionBase.EventHandler>();

        public SessionBase GameServer { get; } = new SessionBase();

        public static Network Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("Network");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Network>();
                }
                return instance;
            }
        }

        /// <summary>A handler that calls the target's [PacketDispatch] method for the reply's id.</summary>
        public SessionBase.EventHandler GetPacketHandler<T>(T _target)
        {
            // Methods are looked up once, when the handler is made. Each must take one IMessage
            // and return PacketResult for the Invoke and the cast to work.
            var methods = _target.GetType().GetMethods().Where(m => m.GetCustomAttribute<PacketDispatchAttribute>() != null).ToList();
            return (IMessage _msg) =>
            {
                // When several methods share an id, the first one found wins. No match gives null,
                // which Update treats like success.
                var method = methods.FirstOrDefault(m => m.GetCustomAttribute<PacketDispatchAttribute>().Id == _msg.Id);
                return method == null ? null : (PacketResult?)method.Invoke(_target, new object[] { _msg });
            };
        }

        public void RegisterPacketHandler(SessionBase.EventHandler _handler)
        {
            handlers.Add(_handler);
        }

        public void UnregisterPacketHandler(SessionBase.EventHandler _handler)
        {
            handlers.Remove(_handler);
        }

        private void Update()
        {
            while (GameServer.replies.TryDequeue(out var msg))
            {
                // Loops over a copy, so a handler may unregister itself or another without
                // breaking the loop.
                foreach (var handler in handlers.ToList())
                {
                    // Every handler sees every reply; handlers without a method for that id return
                    // null.
                    if (handler(msg) == PacketResult.POPUP_FAILURE)
                    {
                        // Fills %id% and %state% in the localized text, for example with id 1001
                        // and state 5.
                        var text = I18n.Instance.t("error_request", "error").Replace("%id%", msg.Id.ToString()).Replace("%state%", msg.State.ToString());
                        MessageBox.Show(text, null, null);
                    }
                }
            }
        }
    }
}
