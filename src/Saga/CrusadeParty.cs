/*
 * Holds the party chosen for a crusade and passes it to the quest battle scene. SetCharacterList
 * must be called before StorePartyData, which throws if no party is set. Defeated characters are
 * reported as inactive and drawn with a defeat overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Saga {
	public class CrusadeParty : IPartyTypeProcess {
		List<Character> characters;
		public CrusadeParty ()
		{
			
		}
		public IEnumerator StorePartyData(System.Action<int> _callback){
			if (characters == null) {
				throw new System.Exception (I18n.Instance.t ("error_character_info", "error"));
			}
			// Adds the crusade battle id and the party to the quest battle scene data, under the
			// keys that CrusadeBattleProcess.Init reads as battleId and characterIds.
			Dictionary < string, object > data = SceneManager.Instance.LoadSceneData( SceneManager.SceneId.QUEST_BATTLE ) as Dictionary < string, object >;

			data["battleId"] = QuestBattleMain.CRUSADE_BATTLE_ID;
			data["characterIds"] = characters;

			SceneManager.Instance.LoadScene(SceneManager.SceneId.QUEST_BATTLE, data);

			// The callback always receives 1 once the scene load has been requested.
			_callback.Invoke(1);

			yield break;
		}

		public void BackScene ()
		{
			
		}
		
		public void ReturnHome ()
		{
			
		}
		
		public void Start (UnityEngine.Transform _root)
		{
			
		}

		public int Update(){
			return 0;
		}

		public void SetCharacterList (List<Character> _characters)
		{
			if (_characters != null) {
				// Copies the list so that later changes to the caller's list leave the party
				// unchanged. A null argument keeps the previous party.
				characters = new List<Character>(_characters);
			}
		}
		public void SetMercenary(OtherPlayer _otherPlayer, int _sort){

		}
		
		public void ReceivePacket(IMessage _msg) {
			
		}
		
		public bool IsActiveIcon(PartyListUIView.CharacterListSimpleIcon _icon) {
			Character character = _icon.GetCharacterData();
			return ! character.IsDefeat;
		}

		public void IconUpdate(CharacterIcon _icon){
			// The crusade icon is always the base image. DEFEAT is OR-ed in as a flag for defeated
			// characters, and the life and skill gauges are shown in every case.
			CharacterRawIcon.DefineParts parts = CharacterRawIcon.DefineParts.CRUSADE_ICON;
			if (_icon.character.IsDefeat) {
				parts |= CharacterRawIcon.DefineParts.DEFEAT;
			}
			_icon.SetImages(parts);
			_icon.SetActives(true, CharacterRawIcon.DefineParts.LIFE_GAUGE);
			_icon.SetActives(true, CharacterRawIcon.DefineParts.SKILL_GAUGE);
		}
	}
}
