/*
 * Runs the title scene. On Start it shows an opaque loading overlay, encrypts the shared key with
 * the server's public key and sends it as the LOGIN packet. The reply, routed here by its
 * PacketDispatch id, refills the user's character table and moves on to Crusade.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using SimpleJSON;

namespace Saga
{
    /// <summary>
    /// The start: logs in with the shared key, encrypted with the server's public key, keeps the
    /// user's characters and opens the crusade.
    /// </summary>
    public class TitleMain : SceneMainBase
    {
        private const int LOGIN = 1001;

        public override string GetTutorialName()
        {
            return "title";
        }

        protected override void Start()
        {
            base.Start();
            LoadingManager.Instance.ShowLoading(1f);
            using (var rsa = RSA.Create())
            {
                // The PEM file is read from Resources/Keys beside the application; the key is
                // encrypted with OAEP SHA-1, sent as base64, and posted up to 30 times.
                rsa.ImportFromPem(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Keys", "server_public.pem")));
                var sharedKey = Convert.ToBase64String(rsa.Encrypt(RSAUtils.SharedKey, RSAEncryptionPadding.OaepSHA1));
                Network.Instance.GameServer.Send2(PacketMessage.Create(LOGIN, new Dictionary<string, object> { { "shared_key", sharedKey } }, 30));
            }
        }

        [PacketDispatch(LOGIN)]
        public PacketResult ReceivedLogin(IMessage _msg)
        {
            if (!_msg.IsStateOK)
            {
                // Only the overlay is hidden here; POPUP_FAILURE makes Network show the error box.
                LoadingManager.Instance.HideLoading();
                return PacketResult.POPUP_FAILURE;
            }
            var characters = GameManager.Instance.charactersHolder.Gets();
            characters.Clear();
            // The characters come as a JSON array in string form. Each value is read as an int and
            // keyed by character_id, so for a repeated id the last one is kept.
            JSONNode node = JSON.Parse(_msg.MessageData["json_characters"].ToString());
            for (int i = 0; i < node.Count; i++)
            {
                var character = new Character();
                character.UpdateByServerParameters(node[i].AsObject.GetKeys().ToDictionary(key => key, key => (object)node[i][key].AsInt));
                characters[character.characterId] = character;
            }
            // Null data keeps whatever was stored earlier for Crusade, and the loading overlay
            // stays up.
            SceneManager.Instance.LoadScene(SceneManager.SceneId.CRUSADE, null);
            return PacketResult.SUCCESS;
        }
    }
}
