/*
 * Builds simple popups from plain objects. Build makes a root with Title and Text children and one
 * button named after its label. MessageBox and HelpPopup each add their own component and wire
 * that button to destroy the popup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Saga
{
    public class MessageBoxConst
    {
        public enum MsgBoxResult
        {
            OK,
        }

        public delegate void MsgBoxCallback(object sender, MsgBoxResult result);
    }

    /// <summary>A message with an OK button, kept over scene changes until OK is tapped.</summary>
    public class MessageBox : MonoBehaviour
    {
        public static MessageBox Show(string _text, string _title, MessageBoxConst.MsgBoxCallback _callback)
        {
            // box is captured before it is assigned; the button can only be tapped after Show
            // returns, and by then box is set.
            MessageBox box = null;
            var go = Build("MessageBox", _title, _text, "OK", () =>
            {
                Destroy(box.gameObject);
                // Destroy takes effect at the end of the frame, so the callback still gets the
                // live box as its sender.
                _callback?.Invoke(box, MessageBoxConst.MsgBoxResult.OK);
            });
            DontDestroyOnLoad(go);
            box = go.AddComponent<MessageBox>();
            return box;
        }

        /// <summary>A popup object with a Title text, a Text and one button.</summary>
        internal static GameObject Build(string _name, string _title, string _text, string _button, UnityAction _onButton)
        {
            var go = new GameObject(_name);
            foreach (var (name, text) in new[] { ("Title", _title), ("Text", _text) })
            {
                var child = new GameObject(name, typeof(Text));
                child.transform.SetParent(go.transform, false);
                // A null title or text shows as empty.
                child.GetComponent<Text>().text = text ?? "";
            }
            // The button's object takes the label as its name, so a tap path ends in /OK or
            // /CloseButton.
            var button = new GameObject(_button, typeof(Button));
            button.transform.SetParent(go.transform, false);
            button.GetComponent<Button>().onClick.AddListener(_onButton);
            return go;
        }
    }

    /// <summary>A help text with its title, closed by its own CloseButton.</summary>
    public class HelpPopup : MonoBehaviour
    {
        public static HelpPopup Show(string _title, string _text)
        {
            HelpPopup popup = null;
            // Unlike MessageBox, this popup is not kept over scene loads, so it goes away with the
            // scene.
            var go = MessageBox.Build("HelpPopup", _title, _text, "CloseButton", () => Destroy(popup.gameObject));
            popup = go.AddComponent<HelpPopup>();
            return popup;
        }
    }
}
