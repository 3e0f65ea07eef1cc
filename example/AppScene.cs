/*
 * Creates the app's objects in code, each under its parent, and sets the fields and button
 * listeners its scripts use. Start makes a new scene, builds into it, loads it and then runs one
 * frame. Find and Show walk the same tree, from Host.Roots down through each object's children,
 * and name siblings the same way. The second and later objects sharing a name get a "[n]" suffix
 * that counts hidden siblings too, so a path printed by Show can be passed back to Find. Show
 * lists only active objects with what can be read off each, while Find reaches hidden ones as
 * well.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the app's scene in code, as Unity would load it from the scene file: the objects the
/// scripts look up or are wired to, their fields and their button listeners.
/// </summary>
public static class AppScene
{
	/// <summary>
	/// The length of one frame.
	/// </summary>
	public const float Frame = 1 / 30f;

	/// <summary>
	/// Shared press tint for the lockpick GameButton and for every ChangeTextButton, the language
	/// buttons included.
	/// </summary>
	private static readonly Color PressedColor = new Color(0.6f, 0.6f, 0.6f);

	/// <summary>
	/// A fresh scene on the given platform and PlayerPrefs file, loaded and run for one frame.
	/// </summary>
	public static void Start(RuntimePlatform platform, string prefsFile, string sheetsUrl)
	{
		// Building happens after NewScene and before LoadScene, so every object and listener below
		// already exists when the scene is loaded and its first frame runs.
		Host.NewScene(platform, prefsFile);
		Build(sheetsUrl);
		Host.LoadScene();
		Host.Frame(Frame);
	}

	public static void Build(string sheetsUrl)
	{
		// The three data controllers are made children of this object because GoogleSheetsManager
		// finds them with GetComponentInChildren when it applies a newer download; anywhere else,
		// those lookups would return null.
		var sheets = Make("GoogleSheetsManager", null).AddComponent<GoogleSheetsManager>();
		// SheetsUrl keeps its {0} placeholder; GoogleSheetsManager fills it with each sheet's name
		// when it downloads.
		sheets.SheetsUrl = sheetsUrl;
		Make("BalanceData", sheets.transform).AddComponent<BalanceDataController>();
		Make("TextsData", sheets.transform).AddComponent<TextsDataController>();
		Make("ScriptsData", sheets.transform).AddComponent<ScriptsDataController>();
		Make("Scheduler", null).AddComponent<Scheduler>();
		Make("BalanceController", null).AddComponent<BalanceController>();

		// The canvas root holds the UIController; every tab, popup and the loading panel go under
		// it, so their paths start with "Canvas/".
		var ui = Make("Canvas", null).AddComponent<UIController>();
		Transform canvas = ui.transform;
		Transform bar = Make("BottomBar", canvas).transform;
		// The four tab buttons pass state numbers 0 to 3 in the order Main, Save, Lockpick,
		// Scavenge; the English and Polish strings become the label's LanguageItem texts.
		ui.MainButton = MakeButton("MainButton", bar, () => ui.SetState(0), "Main", "Główna");
		ui.SaveButton = MakeButton("SaveButton", bar, () => ui.SetState(1), "Save", "Zapis");
		ui.LockpickButton = MakeButton("LockpickButton", bar, () => ui.SetState(2), "Lockpick", "Wytrych");
		ui.ScavengeButton = MakeButton("ScavengeButton", bar, () => ui.SetState(3), "Scavenge", "Przeszukiwanie");
		// The sound and options buttons get no label, since no English text is passed, so
		// MakeButton adds no Text child to them.
		ui.SoundButton = MakeButton("SoundButton", bar, ui.SwitchAmbientEnabled);
		ui.OptionsButton = MakeButton("OptionsButton", bar, ui.SwitchOptionsEnabled);
		// AmbientSound must be set before the tabs are built, because BuildScavengeTab puts it
		// into the microphone controller's Sounds array; built earlier, that entry would be null.
		ui.AmbientSound = Make("AmbientSound", canvas).AddComponent<AudioSource>();
		// These sprites carry only a name, which is what Show prints for an Image that uses one.
		ui.SoundOn = new Sprite { name = "SoundOn" };
		ui.SoundOff = new Sprite { name = "SoundOff" };
		ui.OptionsOn = new Sprite { name = "OptionsOn" };
		ui.OptionsOff = new Sprite { name = "OptionsOff" };

		ui.MainTab = BuildMainTab(canvas);
		ui.SaveTab = BuildSaveTab(canvas);
		ui.LockpickTab = BuildLockpickTab(canvas);
		ui.ScavengeTab = BuildScavengeTab(canvas, ui.AmbientSound);
		// The script tab gets the UIController so that its ScriptsController can be linked to it.
		ui.ScriptTab = BuildScriptTab(canvas, ui);
		ui.Options = BuildOptions(canvas);

		// Both popups start with an empty Text whose LanguageItem gets no English or Polish text
		// here; their buttons do carry both.
		var popup = Make("Popup", canvas).AddComponent<PopupController>();
		popup.text = MakeText("Text", popup.transform, "").gameObject.AddComponent<LanguageItem>();
		MakeButton("CloseButton", popup.transform, popup.OnCloseButton, "OK", "OK");

		var question = Make("PopupQuestion", canvas).AddComponent<PopupQuestionController>();
		question.text = MakeText("Text", question.transform, "").gameObject.AddComponent<LanguageItem>();
		MakeButton("Yes", question.transform, question.OnConfirm, "Yes", "Tak");
		MakeButton("No", question.transform, question.OnDenial, "No", "Nie");

		// The loading panel starts hidden and is handed to GoogleSheetsManager, which shows it
		// while the sheets download and hides it afterwards.
		var loading = Make("Loading", canvas).AddComponent<LoadingProgress>();
		loading.Progress = Make("Progress", loading.transform).AddComponent<Image>();
		loading.gameObject.SetActive(false);
		sheets.LoadingProgress = loading;

		Make("LanguageManager", null).AddComponent<LanguageManager>();
		Make("AutomaticTests", null).AddComponent<AutomaticTests>();
	}

	private static GameObject BuildMainTab(Transform canvas)
	{
		// PickScriptController's Text shows the code being typed; the digit buttons, Backspace and
		// Open all call into it.
		var pick = Make("MainTab", canvas).AddComponent<PickScriptController>();
		pick.Text = MakeText("Code", pick.transform, "");
		// Ten buttons, Button0 to Button9. digit is declared inside the loop, so each lambda keeps
		// its own value; capturing i instead would give every button 10, the value i has once the
		// loop ends.
		for (int i = 0; i < 10; i++)
		{
			string digit = i.ToString(CultureInfo.InvariantCulture);
			MakeButton("Button" + digit, pick.transform, () => pick.AddNumber(digit), digit, digit);
		}
		MakeButton("Backspace", pick.transform, pick.Backspace, "<", "<");
		MakeButton("Open", pick.transform, pick.TryToOpenScript, "Open", "Otwórz");
		return pick.gameObject;
	}

	private static GameObject BuildSaveTab(Transform canvas)
	{
		var save = Make("SaveTab", canvas).AddComponent<SaveController>();

		// Each MakeSaveTab call adds a SaveTab with its own two arrows and returns its transform,
		// so the tab's contents sit beside the arrows. The Characters tab puts the Character
		// dropdown, one Statistics row per StatisticsType and the StatDropdown into one Group, in
		// that order.
		Transform characters = MakeSaveTab(save.transform, SaveTabType.Characters);
		Transform group = Make("Group", characters).transform;
		Make("Character", group).AddComponent<Dropdown>().gameObject.AddComponent<Character>();
		// Each Statistics row is named after its enum value, so its path ends in the value's name
		// followed by "/Plus" or "/Minus"; neither button gets a listener here.
		foreach (StatisticsType type in System.Enum.GetValues(typeof(StatisticsType)))
		{
			var stat = Make(type.ToString(), group).AddComponent<Statistics>();
			stat.Type = type;
			stat.PlusButton = MakeButton("Plus", stat.transform, null, "+", "+");
			stat.MinusButton = MakeButton("Minus", stat.transform, null, "-", "-");
			stat.Text = MakeText("Text", stat.transform, "");
		}
		Make("StatDropdown", group).AddComponent<Dropdown>().gameObject.AddComponent<StatDropdown>();

		Transform storage = MakeSaveTab(save.transform, SaveTabType.Storage);
		// Storage rows follow the Statistics pattern, one per StorageType, but sit directly under
		// the Storage tab with no Group.
		foreach (StorageType type in System.Enum.GetValues(typeof(StorageType)))
		{
			var item = Make(type.ToString(), storage).AddComponent<Storage>();
			item.Type = type;
			item.PlusButton = MakeButton("Plus", item.transform, null, "+", "+");
			item.MinusButton = MakeButton("Minus", item.transform, null, "-", "-");
			item.Text = MakeText("Text", item.transform, "");
		}

		Transform map = MakeSaveTab(save.transform, SaveTabType.Map);
		Make("Location", map).AddComponent<Dropdown>().gameObject.AddComponent<Location>();
		// The map checker is a button with no listener here; its Check image and its F and RR
		// labels are its children.
		var checker = MakeButton("Checker", map, null).gameObject.AddComponent<Checker>();
		Make("Image", checker.transform).AddComponent<Image>().sprite = new Sprite { name = "Check" };
		MakeText("FText", checker.transform, "F");
		MakeText("RRText", checker.transform, "RR");

		Transform notes = MakeSaveTab(save.transform, SaveTabType.Notes);
		// The Notes tab holds a single InputField, which the example's type command can write
		// into.
		Make("Notes", notes).AddComponent<InputField>().gameObject.AddComponent<Notes>();

		// This help button sits on the save tab itself, outside every SaveTab.
		MakeButton("HelpButton", save.transform, save.OnHelp, "?", "?");

		// SavePopup gets a 0.5 second animation time and a link back to its SaveController; the
		// background, the show/hide button and the arrow button all share one listener.
		var popup = Make("SavePopup", save.transform).AddComponent<SavePopup>();
		popup.AnimTime = 0.5f;
		popup.SaveController = save;
		popup.BgButton = MakeButton("BgButton", popup.transform, popup.OnShowHideButton);
		popup.ShowHideButton = MakeButton("ShowHideButton", popup.transform, popup.OnShowHideButton);
		// ShowText and HideText are plain Text children with no LanguageItem.
		MakeText("ShowText", popup.ShowHideButton.transform, "Show help");
		MakeText("HideText", popup.ShowHideButton.transform, "Hide help");
		popup.ShowHideArrowButton = MakeButton("ShowHideArrowButton", popup.transform, popup.OnShowHideButton);
		MakeButton("SaveHelp", popup.transform, popup.OnSaveHelp, "How to save", "Jak zapisać");
		MakeButton("RestoreHelp", popup.transform, popup.OnRestoreHelp, "How to restore", "Jak odtworzyć");
		GameObject view = Make("Scroll View", popup.transform);
		view.AddComponent<ScrollRect>();
		view.transform.sizeDelta = new Vector2(0, 600);
		popup.SaveTexts = new List<Transform>();
		popup.RestoreTexts = new List<Transform>();
		// One save text and one restore text per SaveTabType, added in the enum's order, so
		// SaveTexts[k] and RestoreTexts[k] belong to the same tab type; the tab's name is put into
		// each sentence.
		foreach (SaveTabType type in System.Enum.GetValues(typeof(SaveTabType)))
		{
			popup.SaveTexts.Add(MakeText("Save" + type, view.transform, "Write down the " + type + " tab before you pack the game away.").transform);
			popup.RestoreTexts.Add(MakeText("Restore" + type, view.transform, "Set the " + type + " tab's state out on the table again.").transform);
		}
		return save.gameObject;
	}

	private static Transform MakeSaveTab(Transform save, SaveTabType type)
	{
		// The tab object is named after its SaveTabType, so paths read like
		// "Canvas/SaveTab/Map/LeftArrow".
		var tab = Make(type.ToString(), save).AddComponent<SaveTab>();
		tab.Type = type;
		tab.LeftArrow = MakeButton("LeftArrow", tab.transform, null);
		tab.RightArrow = MakeButton("RightArrow", tab.transform, null);
		return tab.transform;
	}

	private static GameObject BuildLockpickTab(Transform canvas)
	{
		var game = Make("LockpickTab", canvas).AddComponent<LockpickingGame>();
		// Five flaps, Flap1 to Flap5, added to game.Flaps in that order, each with a green win
		// colour and a red fail colour.
		for (int i = 1; i <= 5; i++)
		{
			var flap = Make("Flap" + i, game.transform).AddComponent<Flap>();
			flap.WinColor = new Color(0, 1, 0);
			flap.FailColor = new Color(1, 0, 0);
			// Each flap has six Image parts 40 wide; Top and Bottom start 0 high, and the other
			// four start 10 high.
			foreach (string part in new[] { "Top", "Bottom", "TopTop", "BottomTop", "TopBottom", "BottomBottom" })
			{
				Make(part, flap.transform).AddComponent<Image>().rectTransform.sizeDelta = new Vector2(40, part == "Top" || part == "Bottom" ? 0 : 10);
			}
			game.Flaps.Add(flap);
		}
		// The lines sit at y 200, 0 and -200; Show prints "at 0,200" and "at 0,-200" for the outer
		// two and no position for the middle one, whose offset is zero.
		game.TopLine = MakeLine("TopLine", game.transform, 200);
		game.MiddleLine = MakeLine("MiddleLine", game.transform, 0);
		game.BottomLine = MakeLine("BottomLine", game.transform, -200);
		game.Lockpick = Make("Lockpick", game.transform);
		game.AttemptsLeft = MakeText("AttemptsLeft", game.transform, "");
		// The pick button's GameButton gets the game and the shared pressed tint; the Button
		// itself gets no listener.
		var pick = MakeButton("PickButton", game.transform, null).gameObject.AddComponent<GameButton>();
		pick.Game = game;
		pick.PressedColor = PressedColor;
		Make("Image", pick.transform).AddComponent<Image>();
		// The Options panel is found by path only when this help button is clicked, so it does not
		// matter that BuildOptions runs after this tab is built.
		MakeButton("HelpButton", game.transform, () => Find("Canvas/Options").GetComponent<OptionsController>().OpenAboutLockpick(), "?", "?");
		return game.gameObject;
	}

	private static GameObject MakeLine(string name, Transform parent, float y)
	{
		GameObject line = Make(name, parent);
		// Only y varies; x and z stay 0.
		line.transform.localPosition = new Vector3(0, y, 0);
		return line;
	}

	private static GameObject BuildScavengeTab(Transform canvas, AudioSource ambient)
	{
		// The scavenge tab's root holds the TimerController and an AudioSource of its own,
		// separate from ClockSound.
		var timer = Make("ScavengeTab", canvas).AddComponent<TimerController>();
		timer.gameObject.AddComponent<AudioSource>();
		timer.ButtonClick = new AudioClip { name = "ButtonClick" };
		timer.EndOfTime = new AudioClip { name = "EndOfTime" };
		timer.NoisePopup = new AudioClip { name = "NoisePopup" };
		timer.Clock = Make("Clock", timer.transform).AddComponent<Image>();
		timer.ClockSound = Make("ClockSound", timer.transform).AddComponent<AudioSource>();
		Button startButton = MakeButton("StartButton", timer.transform, timer.OnButton);
		timer.ButtonText = MakeText("Text", startButton.transform, "");
		// Unlike the MakeButton labels, this LanguageItem gets a TextId, the Id column of the
		// texts sheet, in place of fixed English and Polish text.
		timer.ButtonText.gameObject.AddComponent<LanguageItem>().TextId = "Scavenge_Start";
		Button stopButton = MakeButton("StopButton", timer.transform, timer.EndCounting);
		// STOP is plain text with no LanguageItem.
		timer.StopText = MakeText("StopText", stopButton.transform, "STOP");
		MakeButton("HelpButton", timer.transform, timer.OpenAboutScavenge, "?", "?");

		// The microphone panel sits under the scavenge tab; its bar is named Volume, so Show
		// prints its fill.
		var mic = Make("Microphone", timer.transform).AddComponent<MicrophoneController>();
		mic.Volume = Make("Volume", mic.transform).AddComponent<Image>();
		mic.MicBG = Make("MicBG", mic.transform).AddComponent<Image>();
		mic.MicButton = MakeButton("MicButton", mic.transform, mic.OnSwitchEnable);
		Make("Image", mic.MicButton.transform).AddComponent<Image>();
		mic.ButtonBG = Make("ButtonBG", mic.transform).AddComponent<Image>();
		mic.MicOn = new Sprite { name = "MicOn" };
		mic.MicOff = new Sprite { name = "MicOff" };
		// Sounds holds the canvas ambient sound and then the clock sound; the ambient one comes
		// from Build, so the canvas and this tab share one AudioSource.
		mic.Sounds = new[] { ambient, timer.ClockSound };
		return timer.gameObject;
	}

	private static GameObject BuildScriptTab(Transform canvas, UIController ui)
	{
		var tab = Make("ScriptTab", canvas).AddComponent<ScriptTabController>();
		tab.Title = MakeText("Title", tab.transform, "");
		GameObject view = Make("Scroll View", tab.transform);
		view.AddComponent<ScrollRect>();
		// Script content goes under Scroll View/Content, not under the tab root.
		tab.Root = Make("Content", view.transform);
		tab.OriginalTextField = MakeText("OriginalTextField", tab.transform, "");
		// The original text field and button are hidden as soon as they are made, so Show lists
		// neither, while Find still reaches both.
		tab.OriginalTextField.gameObject.SetActive(false);
		tab.OriginalButton = MakeButton("OriginalButton", tab.transform, null, "", "");
		tab.OriginalButton.gameObject.SetActive(false);
		// ScriptsController lives on the same object as the ScriptTabController and is linked by
		// field both to it and to the UIController.
		var scripts = tab.gameObject.AddComponent<ScriptsController>();
		scripts.ScriptTabController = tab;
		scripts.UIController = ui;
		return tab.gameObject;
	}

	private static GameObject BuildOptions(Transform canvas)
	{
		var options = Make("Options", canvas).AddComponent<OptionsController>();
		Transform panel = options.transform;
		// Text buttons in the options panel get a ChangeTextButton on top of the usual Image,
		// Button and label.
		options.AboutApp = MakeTextButton("AboutApp", panel, options.OpenAboutApp, "About the app", "O aplikacji");
		options.AboutScavenge = MakeTextButton("AboutScavenge", panel, options.OpenAboutScavenge, "How to play Scavenge", "Jak grać w Przeszukiwanie");
		options.AboutLockpick = MakeTextButton("AboutLockpick", panel, options.OpenAboutLockpick, "How to play Lockpick", "Jak grać w Wytrych");
		options.DownloadData = MakeTextButton("DownloadData", panel, options.OnDownloadData, "Download latest data", "Pobierz najnowsze dane");
		options.LanguagesButton = MakeTextButton("LanguagesButton", panel, options.OnLanguagesButton, "Language", "Język");
		Make("LanguagesArrow", panel).AddComponent<Image>();
		options.Languages = new List<Button>();
		options.CurrentLanguageColor = new Color(1, 0.8f, 0);
		options.OtherLanguagesColor = Color.white;
		// One button per LANGUAGE value, named and labelled with the value's name and added to
		// Languages in enum order; each listener passes that value's int.
		foreach (LanguageManager.LANGUAGE language in System.Enum.GetValues(typeof(LanguageManager.LANGUAGE)))
		{
			int id = (int)language;
			GameObject item = Make(language.ToString(), panel);
			item.AddComponent<Text>().text = language.ToString();
			Button button = item.AddComponent<Button>();
			button.onClick.AddListener(() => options.SetLanguage(id));
			item.AddComponent<ChangeTextButton>().PressedColor = PressedColor;
			// Language buttons are hidden, so Show leaves them out while they stay that way.
			item.SetActive(false);
			options.Languages.Add(button);
		}
		options.Exit = MakeTextButton("Exit", panel, options.OnExit, "Exit", "Wyjście");
		MakeTextButton("Reset", panel, options.ResetSavedData, "Reset saved data", "Wyczyść zapisane dane");
		MakeButton("SensitivityMinus", panel, options.DecreaseMicrophoneSensitivity, "-", "-");
		MakeButton("SensitivityPlus", panel, options.IncreaseMicrophoneSensitivity, "+", "+");
		options.SensitivityImage = Make("SensitivityImage", panel).AddComponent<Image>();
		Make("Scroll View", panel).AddComponent<ScrollRect>();
		Make("Scrollbar", panel).AddComponent<Scrollbar>();
		// Two check boxes, "Image (0)" and "Image (1)". The copy into id is needed because all
		// iterations of a for loop share its variable; without it, both listeners would pass 2.
		for (int i = 0; i < 2; i++)
		{
			int id = i;
			Button box = MakeButton("Image (" + id + ")", panel, () => options.UpdateCheckButton(id));
			Make("Image", box.transform).AddComponent<Image>().sprite = new Sprite { name = "Check" };
		}
		return options.gameObject;
	}

	private static GameObject Make(string name, Transform parent)
	{
		// A null parent leaves the object unparented, like the root objects such as Canvas.
		// SetParent adds a child after its existing siblings, which fixes the order in which Show
		// lists siblings and Find counts them.
		var gameObject = new GameObject(name);
		if (parent != null)
		{
			gameObject.transform.SetParent(parent);
		}
		return gameObject;
	}

	private static Text MakeText(string name, Transform parent, string text)
	{
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button with an Image; a label, when given, is a "Text" child with its English and Polish
	/// texts set as the scene would set them.
	/// </summary>
	private static Button MakeButton(string name, Transform parent, UnityAction onClick, string english = null, string polish = null)
	{
		GameObject gameObject = Make(name, parent);
		// Every button made here carries an Image, so Show can report its tint and sprite.
		gameObject.AddComponent<Image>();
		Button button = gameObject.AddComponent<Button>();
		// A null listener is allowed and leaves the button without one, as with the plus, minus
		// and arrow buttons.
		if (onClick != null)
		{
			button.onClick.AddListener(onClick);
		}
		// The label is made only when English text is given; the Polish text is copied as is, and
		// Polish text without English is ignored.
		if (english != null)
		{
			LanguageItem item = MakeText("Text", gameObject.transform, english).gameObject.AddComponent<LanguageItem>();
			item.EnglishText = english;
			item.PolishText = polish;
		}
		return button;
	}

	private static Button MakeTextButton(string name, Transform parent, UnityAction onClick, string english, string polish)
	{
		Button button = MakeButton(name, parent, onClick, english, polish);
		button.gameObject.AddComponent<ChangeTextButton>().PressedColor = PressedColor;
		return button;
	}

	/// <summary>
	/// The object at a path such as "Canvas/MainTab/Open", hidden ones too; "Name[2]" is the
	/// second of same-named siblings.
	/// </summary>
	public static GameObject Find(string path)
	{
		// The first path part is matched against the root objects, and each later part against the
		// children of the object found before it.
		IEnumerable<GameObject> level = Host.Roots;
		GameObject found = null;
		foreach (string part in path.Split('/'))
		{
			string name = part;
			// Without a bracket suffix, the first match is taken.
			int index = 1;
			int open = part.LastIndexOf('[');
			// For "Name[2]", open is 4 and the text between the brackets is "2", so name becomes
			// "Name" and one match is skipped. A part that starts with '[' or holds a non-number
			// in brackets is looked up by its whole text; the failed parse leaves index 0, and
			// Skip(-1) skips nothing.
			if (part.EndsWith("]") && open > 0 && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index))
			{
				name = part.Substring(0, open);
			}
			// Hidden objects count and match here too, just as Describe numbers siblings; with too
			// few same-named siblings the result is null.
			found = level.Where(item => item.name == name).Skip(index - 1).FirstOrDefault();
			if (found == null)
			{
				return null;
			}
			level = Children(found);
		}
		return found;
	}

	/// <summary>
	/// What a player would read off the screen: each shown object's path with its text, chosen
	/// option, bar fill, position, turn, tint, sprite, and which buttons are disabled.
	/// </summary>
	public static List<string> Show()
	{
		var lines = new List<string>();
		Describe(Host.Roots, "", lines);
		return lines;
	}

	private static void Describe(IEnumerable<GameObject> level, string parentPath, List<string> lines)
	{
		// The counts per name include hidden siblings and are taken before the active check, so
		// the numbering matches Find: if the first of two "Text" siblings is hidden, the shown one
		// is listed as "Text[2]".
		var seen = new Dictionary<string, int>();
		foreach (GameObject item in level.ToList())
		{
			seen[item.name] = seen.TryGetValue(item.name, out int count) ? count + 1 : 1;
			// A hidden object is skipped together with its whole subtree, because the recursion
			// below is never reached for it.
			if (!item.activeSelf)
			{
				continue;
			}
			// The first object with a name gets no suffix; "[n]" starts at the second.
			string path = parentPath + item.name + (seen[item.name] > 1 ? "[" + seen[item.name] + "]" : "");
			var facts = new List<string>();
			foreach (Component component in item.GetComponents<Component>())
			{
				facts.AddRange(Facts(component));
			}
			// Position is listed only when x or y is off zero, rounded to two places; z is not
			// reported.
			if (item.transform.localPosition.x != 0 || item.transform.localPosition.y != 0)
			{
				facts.Add("at " + Number(item.transform.localPosition.x) + "," + Number(item.transform.localPosition.y));
			}
			// Only the z turn is listed; Unity's eulerAngles lie in 0 to 360, so a turn of -90
			// shows as "turned 270".
			if (item.transform.localRotation.eulerAngles.z != 0)
			{
				facts.Add("turned " + Number(item.transform.localRotation.eulerAngles.z));
			}
			// The path comes first, then the facts, separated by two spaces.
			lines.Add(string.Join("  ", facts.Prepend(path)));
			// Children are described right after their parent, so the listing is depth first in
			// sibling order.
			Describe(Children(item), path + "/", lines);
		}
	}

	private static IEnumerable<string> Facts(Component component)
	{
		if (component is Text text)
		{
			// Line breaks and tabs are escaped so that each object stays on one output line; a
			// null text prints as empty quotes.
			yield return "\"" + (text.text ?? "").Replace("\n", "\\n").Replace("\t", "\\t") + "\"";
		}
		if (component is Image image && image.sprite != null)
		{
			yield return "sprite " + image.sprite.name;
		}
		// Fill is reported only for Images on objects named Clock, Volume or Progress; a
		// component's name is its GameObject's name.
		if (component is Image bar && (bar.name == "Clock" || bar.name == "Volume" || bar.name == "Progress"))
		{
			yield return "fill " + Number(bar.fillAmount);
		}
		// Graphic covers both Text and Image; a tint is listed unless the colour is exactly opaque
		// white, so a flap part in the red fail colour would show "tint 1,0,0,1".
		if (component is Graphic graphic && (graphic.color.r != 1 || graphic.color.g != 1 || graphic.color.b != 1 || graphic.color.a != 1))
		{
			yield return "tint " + Number(graphic.color.r) + "," + Number(graphic.color.g) + "," + Number(graphic.color.b) + "," + Number(graphic.color.a);
		}
		// Every Selectable except a Scrollbar counts as a button, so dropdowns and input fields
		// print "button" as well as their own fact.
		if (component is Selectable selectable && !(component is Scrollbar))
		{
			yield return selectable.interactable ? "button" : "button (disabled)";
		}
		// A dropdown whose value is past its options, such as one with no options, prints no
		// choice.
		if (component is Dropdown dropdown && dropdown.value < dropdown.options.Count)
		{
			yield return "= " + dropdown.options[dropdown.value].text + " (of " + string.Join(",", dropdown.options.Select(option => option.text)) + ")";
		}
		if (component is InputField input)
		{
			yield return "input \"" + input.text + "\"";
		}
		if (component is AudioSource sound)
		{
			// An AudioSource is shown as muted when the component is disabled.
			yield return sound.enabled ? "sound" : "sound (muted)";
		}
	}

	private static IEnumerable<GameObject> Children(GameObject item)
	{
		for (int i = 0; i < item.transform.childCount; i++)
		{
			yield return item.transform.GetChild(i).gameObject;
		}
	}

	private static string Number(float value)
	{
		// Rounded to two decimals in invariant culture, so 1/30 prints as "0.03", 200 as "200" and
		// 0.5 as "0.5".
		return System.Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
	}
}
