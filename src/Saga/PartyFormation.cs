/*
 * Builds the formation panel's children when it wakes, then fills List with a button for each of
 * the user's characters, ordered by characterId, and keeps the picked characters' icons under
 * Party. Setting PartyId picks the process and rebuilds the list. Each list button toggles its
 * character in or out of the party, and DecideButton passes the party, in pick order, to the
 * process and then hides the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Saga
{
    /// <summary>What a kind of party (by party id) decides about the formation.</summary>
    public interface IPartyTypeProcess
    {
        /// <summary>
        /// Runs as a coroutine; the panel hides when the callback is called, whatever int it gets.
        /// </summary>
        IEnumerator StorePartyData(Action<int> _callback);
        void SetCharacterList(List<Character> _characters);
        bool IsActiveIcon(PartyListUIView.CharacterListSimpleIcon _icon);
        void IconUpdate(CharacterIcon _icon);
    }

    public class PartyListUIView
    {
        /// <summary>A character of the user's list in the formation.</summary>
        public class CharacterListSimpleIcon : MonoBehaviour
        {
            internal Character character;

            public Character GetCharacterData()
            {
                return character;
            }
        }
    }

    /// <summary>
    /// The formation panel: lists the user's characters (List), lets the user pick up to five of
    /// them (Party) and on DecideButton hands the party to the party id's process.
    /// </summary>
    public class PartyFormation : MonoBehaviour
    {
        /// <summary>
        /// Once the party holds this many icons, Pick ignores any new character.
        /// </summary>
        private const int PARTY_MAX = 5;
        public const int CRUSADE_PARTY_ID = 4;

        private IPartyTypeProcess process;
        private Transform list;
        private Transform members;
        /// <summary>
        /// Icons under Party in the order they were picked; Decide keeps that order.
        /// </summary>
        private List<CharacterIcon> party = new List<CharacterIcon>();

        public int PartyId
        {
            set
            {
                // Only CRUSADE_PARTY_ID gets a process. The list is rebuilt right away, so the id
                // is set after Awake has made List.
                process = value == CRUSADE_PARTY_ID ? new CrusadeParty() : null;
                ShowList();
            }
        }

        private void Awake()
        {
            list = Child("List", null).transform;
            members = Child("Party", null).transform;
            Child("DecideButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(Decide);
        }

        private GameObject Child(string _name, Type _component)
        {
            var child = _component == null ? new GameObject(_name) : new GameObject(_name, _component);
            child.transform.SetParent(transform, false);
            return child;
        }

        private void ShowList()
        {
            // Both the list buttons and the party are cleared, so a new id starts with nothing
            // picked.
            foreach (Transform child in list)
            {
                Destroy(child.gameObject);
            }
            foreach (var icon in party)
            {
                Destroy(icon.gameObject);
            }
            party.Clear();
            foreach (var character in GameManager.Instance.charactersHolder.Gets().Values.OrderBy(c => c.characterId))
            {
                var go = new GameObject("Character" + character.characterId, typeof(Button), typeof(PartyListUIView.CharacterListSimpleIcon));
                go.transform.SetParent(list, false);
                var simpleIcon = go.GetComponent<PartyListUIView.CharacterListSimpleIcon>();
                simpleIcon.character = character;
                var button = go.GetComponent<Button>();
                // The process decides for each character whether its button can be pressed.
                button.interactable = process.IsActiveIcon(simpleIcon);
                button.onClick.AddListener(() => Pick(character));
            }
        }

        /// <summary>Adds the character to the party, or takes it out when it is already in.</summary>
        private void Pick(Character _character)
        {
            // A second press on the same character finds its icon and takes it out. With five in
            // the party, a sixth character is ignored until one is removed.
            var picked = party.Find(icon => icon.character == _character);
            if (picked != null)
            {
                party.Remove(picked);
                Destroy(picked.gameObject);
            }
            else if (party.Count < PARTY_MAX)
            {
                var icon = CharacterHelper.CreateIcon<CharacterIcon>(_character, CharacterRawIcon.DefineParts.NONE);
                icon.transform.SetParent(members, false);
                party.Add(icon);
                // Only the new icon is styled here; IconUpdate restyles them all.
                process.IconUpdate(icon);
            }
        }

        /// <summary>Restyles the party's icons, as the characters' state may have changed.</summary>
        public void IconUpdate()
        {
            if (process == null) return;
            foreach (var icon in party)
            {
                process.IconUpdate(icon);
            }
        }

        private void Decide()
        {
            process.SetCharacterList(party.Select(icon => icon.character).ToList());
            // The panel hides once the process reports; the result value is not used.
            StartCoroutine(process.StorePartyData(_result => gameObject.SetActive(false)));
        }
    }
}
