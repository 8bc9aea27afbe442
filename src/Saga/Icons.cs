/*
 * Builds UI icons for characters, players and items as GameObjects with Image, Text or Button
 * components. A character icon gets one hidden child for each DefineParts flag, named exactly as
 * the flag. SetActives maps each set flag to that child by name, so flag names and child names
 * must stay equal. Gauge texts are filled once, at creation, from the character's values. Item and
 * avatar icons carry an optional amount or click action, and Token maps a token id to a resource
 * path.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Saga
{
    /// <summary>A character's icon; each part is a child object of the part's name, shown or hidden.</summary>
    public class CharacterRawIcon : MonoBehaviour
    {
        /// <summary>
        /// Each non-zero value is one bit, so parts combine with |, and each value's name is also
        /// the name of its child object.
        /// </summary>
        [Flags]
        public enum DefineParts
        {
            NONE = 0,
            CRUSADE_ICON = 1,
            DEFEAT = 2,
            LIFE_GAUGE = 4,
            SKILL_GAUGE = 8,
        }

        public Character character;

        /// <summary>Shows the image parts asked for and hides the other image parts.</summary>
        public void SetImages(DefineParts _parts)
        {
            // Resets only CRUSADE_ICON and DEFEAT; the two gauges keep whatever state they had.
            SetActives(false, DefineParts.CRUSADE_ICON | DefineParts.DEFEAT);
            SetActives(true, _parts);
        }

        public void SetActives(bool _active, DefineParts _parts)
        {
            // For _parts = DEFEAT | LIFE_GAUGE (6), only the DEFEAT and LIFE_GAUGE children
            // change. NONE is skipped because HasFlag(NONE) is always true.
            foreach (DefineParts part in Enum.GetValues(typeof(DefineParts)))
            {
                if (part != DefineParts.NONE && _parts.HasFlag(part))
                {
                    // Needs a child named after the flag, as CreateIcon makes; Find gives null
                    // when there is none.
                    transform.Find(part.ToString()).gameObject.SetActive(_active);
                }
            }
        }

        public void ChangeScale(float _scale)
        {
            transform.localScale = new Vector3(_scale, _scale, _scale);
        }
    }

    public class CharacterIcon : CharacterRawIcon
    {
    }

    public static class CharacterHelper
    {
        public static CharacterRawIcon CreateIcon(Character _character, CharacterRawIcon.DefineParts _parts)
        {
            return CreateIcon<CharacterRawIcon>(_character, _parts);
        }

        /// <summary>An icon with its parts hidden but those asked for; the gauges show hp left and skill points.</summary>
        internal static T CreateIcon<T>(Character _character, CharacterRawIcon.DefineParts _parts) where T : CharacterRawIcon
        {
            // The object name carries the id, so character 5 becomes Character5.
            var icon = new GameObject("Character" + _character.characterId, typeof(Image), typeof(T)).GetComponent<T>();
            icon.character = _character;
            // All four part children start hidden, so only the parts asked for end up shown.
            foreach (var part in new[] { "CRUSADE_ICON", "DEFEAT", "LIFE_GAUGE", "SKILL_GAUGE" })
            {
                var child = new GameObject(part, typeof(Image), typeof(Text));
                child.transform.SetParent(icon.transform, false);
                child.SetActive(false);
            }
            // Shows hp left over hp: hp 120 with damage 45 reads 75/120. Nothing here updates the
            // text later.
            icon.transform.Find("LIFE_GAUGE").GetComponent<Text>().text = (_character.hp - _character.damage) + "/" + _character.hp;
            icon.transform.Find("SKILL_GAUGE").GetComponent<Text>().text = _character.skillPoint.ToString();
            icon.SetActives(true, _parts);
            return icon;
        }
    }

    public static class AvatarHelper
    {
        /// <summary>The player's avatar with their name; the frame and the click action are optional.</summary>
        public static GameObject CreateIcon(OtherPlayer _player, Sprite _frame, UnityAction _onClick)
        {
            var icon = new GameObject("Avatar", typeof(Image), typeof(Button));
            icon.GetComponent<Image>().sprite = _frame;
            // Without an action, the avatar is still a button, but it cannot be pressed.
            icon.GetComponent<Button>().interactable = _onClick != null;
            if (_onClick != null)
            {
                icon.GetComponent<Button>().onClick.AddListener(_onClick);
            }
            var name = new GameObject("Name", typeof(Text));
            name.transform.SetParent(icon.transform, false);
            name.GetComponent<Text>().text = _player.name;
            return icon;
        }
    }

    public class Item
    {
        public int itemId;
        public int amount;

        public static Item Create(int _itemId, int _amount)
        {
            return new Item { itemId = _itemId, amount = _amount };
        }
    }

    public class ItemIcon : MonoBehaviour
    {
        [Flags]
        public enum DefineParts
        {
            NONE = 0,
        }

        public void ChangeScale(Vector3 _scale)
        {
            transform.localScale = _scale;
        }
    }

    public static class ItemHelper
    {
        /// <summary>The item's icon; with _showAmount it carries the amount too.</summary>
        public static ItemIcon CreateIcon(Item _item, ItemIcon.DefineParts _parts, bool _showAmount)
        {
            var icon = new GameObject("Item" + _item.itemId, typeof(Image), typeof(ItemIcon)).GetComponent<ItemIcon>();
            if (_showAmount)
            {
                var amount = new GameObject("Amount", typeof(Text));
                amount.transform.SetParent(icon.transform, false);
                amount.GetComponent<Text>().text = _item.amount.ToString();
            }
            return icon;
        }
    }

    public static class Token
    {
        /// <summary>The prefab of a token's art, by token id (1 is mana).</summary>
        public static string GetResourcePath(int _tokenId)
        {
            // Token 3 gives the path Tokens/Token3.
            return "Tokens/Token" + _tokenId;
        }
    }
}
