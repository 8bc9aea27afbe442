// The Unity host's part, no more: builds each scene when it loads, as the engine would from the
// scene files, keeps the crash-report hook alive, runs frames and reads plain commands.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Saga;
using SmartBeat;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Example
{
	public static class Host
	{
		/// <summary>
		/// Set once by Start and kept across scene loads by DontDestroyOnLoad. While it is null,
		/// the sceneLoaded hook is not yet in place.
		/// </summary>
		static SmartBeatBehaviour smartBeat;

		/// <summary>Loads the Title scene, the start; the SmartBeat object lives from here on.</summary>
		public static void Start()
		{
			// Only the first call subscribes to sceneLoaded and makes the SmartBeat object; later
			// calls just reload Title, so Build is never hooked twice.
			if (smartBeat == null)
			{
				SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
				var go = new GameObject("SmartBeat", typeof(SmartBeatBehaviour));
				UnityEngine.Object.DontDestroyOnLoad(go);
				smartBeat = go.GetComponent<SmartBeatBehaviour>();
			}
			SceneManager.LoadScene("Title");
		}

		/// <summary>
		/// Called from the sceneLoaded hook with the loaded scene's name; a scene with no case
		/// here, such as Home or Shop, gets no objects built.
		/// </summary>
		static void Build(string scene)
		{
			switch (scene)
			{
				case "Title": new GameObject("TitleMain", typeof(TitleMain)); break;
				case "QuestBattle": new GameObject("QuestBattleMain", typeof(QuestBattleMain)); break;
				case "Crusade": BuildCrusade(); break;
			}
		}

		/// <summary>
		/// Builds the Crusade tree by hand. CrusadeMain gets a transparent Background image in its
		/// private background field. UIRoot then gets texts, buttons and popups wired to
		/// CrusadeMain and CrusadeUIView.
		/// </summary>
		static void BuildCrusade()
		{
			var main = new GameObject("CrusadeMain", typeof(CrusadeMain)).GetComponent<CrusadeMain>();
			var background = Add<Image>(main.gameObject, "Background");
			background.color = new Color(1, 1, 1, 0);
			// If no private field of that name exists, GetField returns null and the SetValue call
			// throws.
			typeof(CrusadeMain).GetField("background", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, background);

			var root = new GameObject("UIRoot");
			Add<Text>(root, "InfoHard").text = "HARD";
			Add<Text>(root, "InfoNormal").text = "NORMAL";
			Add<Transform>(root, "ScrollView/Contents");
			var close = Add<Button>(root, "CloseButton");
			close.gameObject.SetActive(false);

			var restart = Add<Transform>(root, "RestartPopup").gameObject;
			Add<Button>(restart, "Normal").onClick.AddListener(main.OnReStartNormal);
			Add<Button>(restart, "Hard").onClick.AddListener(main.OnReStartHard);

			var reward = Add<CrusadeRewardView>(root, "RewardPopup");
			reward.title = Add<Text>(reward.gameObject, "Title");
			reward.contents = Add<Transform>(reward.gameObject, "Contents").gameObject;
			reward.rewardItem = Add<Transform>(reward.gameObject, "RewardItem").gameObject;
			Add<Text>(reward.rewardItem, "Text");

			var enemy = Add<CrusadeEnemyView>(root, "EnemyPopup");
			enemy.title = Add<Text>(enemy.gameObject, "Title");
			enemy.playerName = Add<Text>(enemy.gameObject, "PlayerName");
			enemy.playerLevel = Add<Text>(enemy.gameObject, "PlayerLevel");
			enemy.playerGuildName = Add<Text>(enemy.gameObject, "PlayerGuildName");
			enemy.playerIconEmitter = Add<Transform>(enemy.gameObject, "PlayerIcon").gameObject;
			enemy.enemyContents = Add<Transform>(enemy.gameObject, "Enemies").gameObject;
			enemy.battleButton = Add<Button>(enemy.gameObject, "BattleButton");
			enemy.battleButton.onClick.AddListener(main.OnPartySelect);

			var tresure = Add<CrusadeTresureInfo>(root, "TresureInfo");
			tresure.manaText = Add<Text>(tresure.gameObject, "ManaText");
			tresure.manaImage = Add<Image>(tresure.gameObject, "ManaImage");
			tresure.coinText = Add<Text>(tresure.gameObject, "CoinText");
			tresure.coinImage = Add<Image>(tresure.gameObject, "CoinImage");

			var party = Add<PartyFormation>(root, "PartyFormation");
			// Every popup starts hidden, the reward item template included, so Show lists none of
			// them until something activates them.
			foreach (var popup in new Component[] { restart.transform, reward, reward.rewardItem.transform, enemy, tresure, party })
			{
				popup.gameObject.SetActive(false);
			}

			// Added only once UIRoot's children exist and the popups are hidden, and before the
			// buttons below, whose listeners need the view instance.
			var view = root.AddComponent<CrusadeUIView>();
			Add<Button>(root, "RestartButton").onClick.AddListener(view.OnReStart);
			Add<Button>(root, "LevelButton").onClick.AddListener(view.OnLevelChange);
			Add<Button>(root, "ShopButton").onClick.AddListener(view.OnShop);
			Add<Button>(root, "HelpButton").onClick.AddListener(view.OnHelpShow);
			Add<Button>(root, "BackButton").onClick.AddListener(main.PressBackButton);
		}

		/// <summary>A new child object at the path under the parent, with the component.</summary>
		static T Add<T>(GameObject parent, string path) where T : Component
		{
			// Each path segment always gets a new object, even if one of that name exists:
			// Add(root, "ScrollView/Contents") makes two objects and returns Contents.
			var go = parent;
			foreach (var name in path.Split('/'))
			{
				var child = new GameObject(name);
				child.transform.SetParent(go.transform, false);
				go = child;
			}
			// Every GameObject already has a Transform, so Add<Transform> gets it from
			// GetComponent; any other type is added.
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}

		/// <summary>
		/// Each frame is one Engine.RunFrame followed by a 10 ms sleep, so frames 100 sleeps one
		/// second in all.
		/// </summary>
		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.RunFrame();
				Thread.Sleep(10);
			}
		}

		/// <summary>Taps the button at the object path, as a player would: only an active, interactable one.</summary>
		public static string Tap(string path)
		{
			// Splits at the first slash only: "UIRoot/RestartPopup/Normal" gives the root UIRoot
			// and the path RestartPopup/Normal, which Transform.Find walks below it.
			var parts = path.Split('/', 2);
			// Only an active root can match, and with two active roots of one name the first one
			// wins.
			var go = Engine.Roots.FirstOrDefault(r => r.name == parts[0] && r.activeInHierarchy);
			var target = parts.Length == 1 ? go?.transform : go?.transform.Find(parts[1]);
			var button = target?.GetComponent<Button>();
			// A missing object, an inactive button and a non-interactable one all get the same
			// refusal, and onClick is not invoked.
			if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
			{
				return "cannot tap " + path;
			}
			button.onClick.Invoke();
			return "tapped " + path;
		}

		/// <summary>The scene and its active objects, with their texts, colours, positions and buttons.</summary>
		public static string Show()
		{
			var text = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
			// ToList copies the roots, so the walk sees a fixed set.
			foreach (var root in Engine.Roots.ToList())
			{
				Show(root.transform, root.name, text);
			}
			return text.ToString();
		}

		static void Show(Transform t, string path, StringBuilder text)
		{
			// Checks activeSelf before visiting any child, so an inactive object hides its whole
			// subtree.
			if (!t.gameObject.activeSelf) return;
			text.Append(path);
			// Only a non-zero x or y prints the position; z alone never does.
			if (t.localPosition.x != 0 || t.localPosition.y != 0) text.Append(" pos=" + t.localPosition);
			var label = t.GetComponent<Text>();
			if (label != null) text.Append(" text=\"" + label.text + "\"");
			var image = t.GetComponent<Image>();
			if (image != null) text.Append(" color=" + image.color + (image.sprite != null ? " sprite=" + image.sprite.name : ""));
			var button = t.GetComponent<Button>();
			if (button != null) text.Append(button.interactable ? " [button]" : " [button, not interactable]");
			text.Append('\n');
			foreach (Transform child in t)
			{
				// Child paths are joined with slashes, the same form that Tap takes.
				Show(child, path + "/" + child.gameObject.name, text);
			}
		}

		/// <summary>Runs one plain command; false on quit.</summary>
		public static bool Command(string line)
		{
			// Splits at the first space only, so "copy hello world" gives the command copy and the
			// argument "hello world"; a bare command gets an empty argument.
			var words = line.Trim().Split(' ', 2);
			var arg = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "tap": Console.WriteLine(Tap(arg)); break;
				case "show": Console.Write(Show()); break;
				// The argument must parse as an int, or int.Parse throws.
				case "frames": Frames(int.Parse(arg)); break;
				case "pause": Engine.ApplicationPause(true); break;
				case "resume": Engine.ApplicationPause(false); break;
				case "userid": smartBeat.SetUserId(arg); break;
				case "device":
					Console.WriteLine("language " + Binding.CurrentLanguage() + ", locale " + Binding.CurrentLocale() + ", time zone " + Binding.CurrentTimeZoneName());
					break;
				case "copy": Binding.SetClipBoard(arg); break;
				case "scheme": Console.WriteLine("scheme " + arg + " available: " + Binding.SchemeAvailable(arg)); break;
				case "quit": return false;
				// A blank or all-space line trims to empty and does nothing.
				case "": break;
				default: Console.WriteLine("commands: tap PATH, show, frames N, pause, resume, userid ID, device, copy TEXT, scheme NAME, quit"); break;
			}
			return true;
		}

		static void Main()
		{
			// Console lines are read on a background thread so frames keep running while no input
			// comes; IsBackground lets the process end while that thread still waits in ReadLine.
			var lines = new BlockingCollection<string>();
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null) lines.Add(line);
				// IsCompleted turns true only once the collection is also empty, so lines already
				// queued at end of input are still run.
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();
			Start();
			while (!lines.IsCompleted)
			{
				// Runs one frame, then every queued command, then the next frame; quit returns at
				// once and leaves any later queued lines unrun.
				Frames(1);
				while (lines.TryTake(out var line))
				{
					if (!Command(line)) return;
				}
			}
		}
	}
}
