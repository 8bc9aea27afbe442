/*
 * Runs a crusade battle against the game server. BattleStart registers this object's packet
 * handlers and sends a start request; the reply stores an encrypted verify key and marks the
 * battle ready. BattleEnd packs the result into JSON, encrypts it with a key recovered from that
 * verify key, and sends it. The end reply either re-arms readiness or sends the player home.
 * Dispose unregisters the handler that BattleStart registered, so the two calls belong together.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Saga {
	public class CrusadeBattleProcess : BattleProcess {
		Hashtable battleData = new Hashtable();
		List<Character> partyList = null;

		private string clearVerifyKey;

		SessionBase.EventHandler packetDispatchHandler;

		public CrusadeBattleProcess()
		{
		}
		
		public override void Dispose() {
			Network.Instance.UnregisterPacketHandler(packetDispatchHandler);
		}
		
		public override void BattleStart(Dictionary<string, object> _params = null)
		{
			// The handler is registered before Init sends the start request, so that the reply can
			// be dispatched to ReceivedBattleStartCheck.
			packetDispatchHandler = Network.Instance.GetPacketHandler<CrusadeBattleProcess>(this);
			Network.Instance.RegisterPacketHandler(packetDispatchHandler);

			Init(_params);
		}

		private void Init(Dictionary<string, object> parameter)
		{
			// The start request is sent before the party is checked, so it goes out even when the
			// party turns out to be null below.
			Network.Instance.GameServer.Send2(PacketMessage.Create(PacketMessage.MESSAGE_TYPE.REQUEST_BATTLE_START, new Dictionary<string, object>{{"progress", (int)parameter["progress"]}}, 30f));
			
			partyList = parameter["characterIds"] as List<Character>;

			// A null party means a null value or one that is not a List<Character>. In that case
			// an error is shown and the player leaves through BackScene, with battleId and
			// battleData left unset.
			if (partyList == null) {
				MessageBox.Show(I18n.Instance.t("error_character_info", "error"), null, delegate(object sender, MessageBoxConst.MsgBoxResult resultOK) {
					BackScene();
				});
				return;
			}

			List<int> characterIds = new List<int>();

			foreach(Character partyCharacter in partyList) {
				characterIds.Add(partyCharacter.characterId);
			}

			battleId = (int)parameter["battleId"];
			battleData["stageId"] = (int)parameter["stageId"];
			battleData["wave1"] = parameter["wave1"];

		}
		[PacketDispatch(PacketMessage.MESSAGE_TYPE.REQUEST_BATTLE_START)]
		public PacketResult ReceivedBattleStartCheck(IMessage _msg)
		{
			if (_msg.IsStateOK) {
				// The key arrives as Base64 text that BattleEnd decodes later. BattleEnd therefore
				// depends on a successful start reply having set it first.
				this.clearVerifyKey = _msg.MessageData["enc_ck"].ToString();
				readyForStart = true;
			} else {
				SceneManager.Instance.LoadScene(SceneManager.SceneId.HOME, null);
			}
			
			return PacketResult.SUCCESS;
		}

		public override IEnumerator WaitForLoadSkillData()
		{
			yield break;
		}

		public override Dictionary<string, object> GetBattleData()
		{
			return new Dictionary<string, object>{
				{ "battleData", battleData},
					{ "questId", 1 },
					{ "party", partyList },
					{ "battleId", battleId },
					{ "isAutoEnable", true }
			};
		}

		public override void BattleEnd(Dictionary<string, object> _params = null)
		{
			readyForStart = false;			
			
			Dictionary<string, object> serv = new Dictionary<string, object>();
			serv["judge"] = _params["judge"];
			serv["player_damages"] = _params["player_damages"];
			serv["enermy_damages"] = _params["enemy_damages"];

			string json = Json.Serialize(serv);

			// Two RC4 passes: the stored key is decrypted with the shared key, then each character
			// of the result becomes one byte of the key that encrypts the JSON. Convert.ToByte
			// throws for any character above 255.
			RC4 rc4 = new RC4();
			rc4.SetKey(RSAUtils.SharedKey);
			byte[] decBytes = System.Convert.FromBase64String (this.clearVerifyKey);
			string key = rc4.Decrypt (decBytes);

			RC4 rc4_1 = new RC4();
			byte[] keys = new byte[key.Length];
			for (int j = 0; j < key.Length; j++) {
				keys[j] = System.Convert.ToByte(key[j]);
			}
			rc4_1.SetKey(keys);
			byte[] data = rc4_1.Encrypt(json);
			string enc_data = System.Convert.ToBase64String(data);

			Network.Instance.GameServer.Send2(PacketMessage.Create(PacketMessage.MESSAGE_TYPE.REQUEST_BATTLE_END, new Dictionary<string, object>{ {"enc_data",  enc_data ?? "" } }, 30f));
		}
		
		[PacketDispatch(PacketMessage.MESSAGE_TYPE.REQUEST_BATTLE_END)]
		public PacketResult ReceivedBattleEndCheck(IMessage _msg)
		{			
			if (_msg.IsStateOK) {
				// Success re-arms readiness; failure resets the time scale and loads home instead.
				readyForStart = true;
			} else {
				Time.timeScale = 1.0f;
				SceneManager.Instance.LoadScene(SceneManager.SceneId.HOME, null);
			}
			
			return PacketResult.SUCCESS;
		}

		public override void WaveEnd(Dictionary<string, object> _params = null)
		{
			// do nothing
		}

		public override void BattleResultEnd(Dictionary<string, object> _params = null)
		{
		}

		public override void BackScene()
		{
			SceneManager.Instance.LoadScene(SceneManager.SceneId.CRUSADE, null);
		}
	}
}
