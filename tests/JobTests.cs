/*
 * Drives the example app one feature per test, as a player would, through the typed commands that
 * AppTest.Run hands to Program.Run (click, back, wait, mic, focus, gui, choose, type), and at
 * times by calling Host or a component directly, then reads the scene back by path. Each Start
 * builds a fresh scene. A second Start in the same test keeps the same PlayerPrefs file and sheet
 * folder, so it stands for the next launch and shows what the app remembered. Tests that need
 * finer timing call Host.Frame themselves, with AppScene.Frame as the seconds of each frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the app, driven as a player drives the example.
/// </summary>
public class JobTests : AppTest
{
	private const string Code = "Canvas/MainTab/Code";
	private const string Content = "Canvas/ScriptTab/Scroll View/Content/";
	/// <summary>
	/// Path of the first link on a script page. Links are copies of a button named OriginalButton,
	/// and Instantiate appends (Clone) to the name. A suffix [n] picks the nth link of that name,
	/// counting from 1: the assertions below show [2] opening 1003, the second link.
	/// </summary>
	private const string Link = Content + "OriginalButton(Clone)";

	/// <summary>
	/// One Backspace is enough to start clean, because the code test shows that it empties the
	/// whole code and not only its last digit.
	/// </summary>
	private void OpenCode(string code)
	{
		Run("click Canvas/MainTab/Backspace");
		Run(code.Select(digit => "click Canvas/MainTab/Button" + digit).ToArray());
		Run("click Canvas/MainTab/Open");
	}

	/// <summary>
	/// Only active Texts are gathered, the page itself first and then its children in order, so a
	/// StartsWith check sees the title before the body.
	/// </summary>
	private static string Page()
	{
		return string.Join("\n", AppScene.Find("Canvas/ScriptTab/Scroll View/Content").GetComponentsInChildren<Text>().Select(text => text.text));
	}

	[Fact]
	public void AppStartLoadsShippedDataAndRestoresLanguageAndSound()
	{
		Start();
		// This test writes no sheets to Folder, so these are the values the app starts with.
		Assert.Equal(4, BalanceController.Instance.MaxStat);
		Assert.Equal("Cook", BalanceController.Instance.Characters[0]);
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/LanguagesButton", "click Canvas/Options/Polish",
			"click Canvas/BottomBar/SoundButton", "click Canvas/BottomBar/SaveButton");

		// This Start stands for the next launch on the same prefs file. The language and sound
		// choices come back, but the app opens on the main tab rather than on the Save tab that
		// was shown last.
		Start();
		Assert.True(Shown("Canvas/MainTab"));
		Assert.False(Shown("Canvas/SaveTab"));
		Assert.Equal("Główna", Text("Canvas/BottomBar/MainButton/Text"));
		// This label still reads START after the switch to Polish.
		Assert.Equal("START", Text("Canvas/ScavengeTab/StartButton/Text"));
		Assert.False(Shown("Canvas/AmbientSound"));
	}

	[Fact]
	public void BottomBarSwitchesTabsDisablesTheCurrentOneAndClosesOptions()
	{
		Start();
		// The app starts on the main tab, so that tab's own button starts disabled.
		Assert.False(Get<Button>("Canvas/BottomBar/MainButton").interactable);
		// Choosing a tab also closes the options panel that was open.
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/BottomBar/LockpickButton");
		Assert.True(Shown("Canvas/LockpickTab"));
		Assert.False(Shown("Canvas/MainTab"));
		Assert.False(Shown("Canvas/Options"));
		Assert.False(Get<Button>("Canvas/BottomBar/LockpickButton").interactable);
		Assert.True(Get<Button>("Canvas/BottomBar/MainButton").interactable);
		// A second tap on the now disabled button is refused. Host.Tap returns false for a
		// Selectable that is not interactable, and the output then begins with cannot.
		Assert.StartsWith("cannot", Program.Run("click Canvas/BottomBar/LockpickButton"));
	}

	[Fact]
	public void BackKeyGoesToThePreviousTabThenMainThenAsksToExit()
	{
		Start();
		// Back retraces the tabs in the order they were visited, so from Lockpick it returns to
		// Save and not straight to Main.
		Run("click Canvas/BottomBar/SaveButton", "click Canvas/BottomBar/LockpickButton", "back");
		Assert.True(Shown("Canvas/SaveTab"));
		Run("back");
		Assert.True(Shown("Canvas/MainTab"));
		Run("back");
		Assert.Equal("Do you want to exit?", Text("Canvas/PopupQuestion/Text"));
		Run("click Canvas/PopupQuestion/No");
		Assert.False(Shown("Canvas/PopupQuestion"));
		// Host.HasQuit is what Application.Quit sets, so Yes ends the app only after the question.
		Run("back", "click Canvas/PopupQuestion/Yes");
		Assert.True(Host.HasQuit);

		// On WindowsEditor the same key, pressed on the main tab, opens the options and a second
		// press closes them, with no exit question.
		Start(RuntimePlatform.WindowsEditor);
		Run("back");
		Assert.True(Shown("Canvas/Options"));
		Run("back");
		Assert.False(Shown("Canvas/Options"));
	}

	[Fact]
	public void AmbientSoundSwitchIsRemembered()
	{
		Start();
		Run("click Canvas/BottomBar/SoundButton");
		// Switching the sound off hides the AmbientSound object and swaps the button's sprite.
		Assert.False(Shown("Canvas/AmbientSound"));
		Assert.Equal("SoundOff", Get<Image>("Canvas/BottomBar/SoundButton").sprite.name);
		// The off state survives the restart. Turning the sound on again shows the object and the
		// SoundOn sprite.
		Start();
		Assert.False(Shown("Canvas/AmbientSound"));
		Run("click Canvas/BottomBar/SoundButton");
		Assert.True(Shown("Canvas/AmbientSound"));
		Assert.Equal("SoundOn", Get<Image>("Canvas/BottomBar/SoundButton").sprite.name);
	}

	[Fact]
	public void OptionsButtonOpensAndClosesTheOptions()
	{
		Start();
		Run("click Canvas/BottomBar/OptionsButton");
		Assert.True(Shown("Canvas/Options"));
		Assert.Equal("OptionsOn", Get<Image>("Canvas/BottomBar/OptionsButton").sprite.name);
		Run("click Canvas/BottomBar/OptionsButton");
		Assert.False(Shown("Canvas/Options"));
		Assert.Equal("OptionsOff", Get<Image>("Canvas/BottomBar/OptionsButton").sprite.name);
	}

	[Fact]
	public void CodeOfFourDigitsOpensItsScript()
	{
		Start();
		// The fifth digit is dropped, since the code holds four digits: 1, 0, 0, 2, 5 leaves 1002.
		Run("click Canvas/MainTab/Button1", "click Canvas/MainTab/Button0", "click Canvas/MainTab/Button0", "click Canvas/MainTab/Button2", "click Canvas/MainTab/Button5");
		Assert.Equal("1002", Text(Code));
		Run("click Canvas/MainTab/Backspace");
		Assert.Equal("", Text(Code));
		// 1234 names no script, so Open leaves the main tab in place.
		OpenCode("1234");
		Assert.True(Shown("Canvas/MainTab"));
		// A code that names a script opens the script tab with the code as its title.
		OpenCode("1001");
		Assert.True(Shown("Canvas/ScriptTab"));
		Assert.Equal("1001", Text("Canvas/ScriptTab/Title"));
	}

	[Fact]
	public void ScriptPageShowsTitleTextAndLinksThatOpenPages()
	{
		Start();
		OpenCode("1001");
		Assert.StartsWith("<b>The cellar</b>\nYou walk down the stairs.", Page());
		// List items in a script's text show as a tab and a dash before the item.
		Assert.Contains("\t -  a door to the left", Page());
		// Links trims each label; a link's label ends with the code it leads to, where it has one.
		Assert.Equal(new[] { "Open the door  1002.", "Open the hatch  1003.", "Leave the cellar." }, Links());
		Run("click " + Link + "[2]");
		Assert.Equal("1003", Text("Canvas/ScriptTab/Title"));
		Assert.Equal(new[] { "Go back  1001." }, Links());
		// The page for 1003 has one link, back to 1001. From there, the third link leaves the
		// script tab for the main tab.
		Run("click " + Link, "click " + Link + "[3]");
		Assert.True(Shown("Canvas/MainTab"));
		Assert.False(Shown("Canvas/ScriptTab"));
	}

	[Fact]
	public void LanguageChoiceChangesTextsAndTheOpenPage()
	{
		Start();
		OpenCode("1001");
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/LanguagesButton", "click Canvas/Options/Polish");
		Assert.Equal("Język", Text("Canvas/Options/LanguagesButton/Text"));
		// The open page is redrawn in the new language, links included.
		Assert.Equal("Otwórz drzwi  1002.", Links()[0]);
		OptionsController options = Get<OptionsController>("Canvas/Options");
		Assert.Equal(options.CurrentLanguageColor, Get<Text>("Canvas/Options/Polish").color);
		Assert.Equal(options.OtherLanguagesColor, Get<Text>("Canvas/Options/English").color);
		// The choice is saved at once; Polish is stored as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));

		Run("click Canvas/Options/German");
		// A language without texts only brings a popup, written in the current language, and the
		// current language stays Polish.
		Assert.Equal("Ten język nie jest jeszcze dostępny.", Popup());
		Assert.Equal(LanguageManager.LANGUAGE.Polish, LanguageManager.Instance.CurrentLanguage);
		Run("click Canvas/Options/LanguagesButton");
		// A second tap on LanguagesButton folds the language list away.
		Assert.False(Shown("Canvas/Options/Polish"));
	}

	[Fact]
	public void HelpPagesOpenFromOptionsAndTheScavengeTab()
	{
		Start();
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/AboutApp");
		Assert.StartsWith("<b>About the app</b>", Page());
		// Help pages have an empty title, unlike scripts, whose title is their code.
		Assert.Equal("", Text("Canvas/ScriptTab/Title"));
		// The options are opened again before each choice, because opening a help page closes
		// them, as the last assertion checks.
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/AboutLockpick");
		Assert.StartsWith("<b>How to play Lockpick</b>", Page());
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/AboutScavenge");
		Assert.StartsWith("<b>How to play Scavenge</b>", Page());
		Run("click Canvas/BottomBar/ScavengeButton", "click Canvas/ScavengeTab/HelpButton");
		Assert.StartsWith("<b>How to play Scavenge</b>", Page());
		Run("click Canvas/BottomBar/LockpickButton", "click Canvas/LockpickTab/HelpButton");
		Assert.StartsWith("<b>How to play Lockpick</b>", Page());
		Assert.False(Shown("Canvas/Options"));
	}

	[Fact]
	public void DownloadOfANewerVersionIsAppliedAndKept()
	{
		WriteSheets(2, "Do you want to exit?", "Leave now?");
		Start();
		Run("click Canvas/BottomBar/OptionsButton");
		// Host.Tap runs no frame, so the loading panel can be checked before any coroutine
		// resumes.
		Host.Tap(AppScene.Find("Canvas/Options/DownloadData"));
		Assert.True(Shown("Canvas/Loading"));
		Assert.Equal(1, Get<Image>("Canvas/Loading/Progress").fillAmount);
		// Frames now resume the coroutine that waits on the finished WWW; back then brings up the
		// exit question, so its text can be read.
		Run("wait 0.1", "back");
		Assert.False(Shown("Canvas/Loading"));
		Assert.Equal(2, BalanceController.Instance.Version);
		Assert.Equal("Leave now?", Text("Canvas/PopupQuestion/Text"));

		// With the sheets gone, the next start can get the new text only from what the app kept
		// after the download.
		foreach (string file in Directory.GetFiles(Folder, "*.csv"))
		{
			File.Delete(file);
		}
		Start();
		Run("back");
		Assert.Equal("Leave now?", Text("Canvas/PopupQuestion/Text"));
	}

	[Fact]
	public void ResetClearsSavedDataOnlyAfterYes()
	{
		Start();
		// RightArrow moves from Characters to Storage, and one Plus raises wood from 0 to 1.
		Run("click Canvas/BottomBar/SaveButton", "click Canvas/SaveTab/Characters/RightArrow", "click Canvas/SaveTab/Storage/Wood/Plus",
			"click Canvas/BottomBar/OptionsButton", "click Canvas/Options/Reset");
		Assert.Equal("Reset all saved data?", Text("Canvas/PopupQuestion/Text"));
		Run("click Canvas/PopupQuestion/No");
		Assert.Equal("WOOD 1", Text("Canvas/SaveTab/Storage/Wood/Text"));
		// The options stay open after No, so Reset can be tapped again without reopening them.
		Run("click Canvas/Options/Reset", "click Canvas/PopupQuestion/Yes");
		Assert.False(Shown("Canvas/PopupQuestion"));
		Assert.Equal("WOOD 0", Text("Canvas/SaveTab/Storage/Wood/Text"));
	}

	[Fact]
	public void ExitIsOfferedOnTheWindowsPlayerAndAsksFirst()
	{
		Start();
		Run("click Canvas/BottomBar/OptionsButton");
		// The Exit button is hidden on Android and shown on WindowsPlayer.
		Assert.False(Shown("Canvas/Options/Exit"));
		Start(RuntimePlatform.WindowsPlayer);
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/Exit", "click Canvas/PopupQuestion/No");
		Assert.False(Host.HasQuit);
		Run("click Canvas/Options/Exit", "click Canvas/PopupQuestion/Yes");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void MicrophoneSensitivityStepsByFiveWithinLimitsAndIsRemembered()
	{
		Start();
		// Each Plus adds 5, so two taps give 10. The marker then sits at x = 20, twice the value.
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/SensitivityPlus", "click Canvas/Options/SensitivityPlus");
		Assert.Equal(10, BalanceController.Instance.MicrophoneSensitivity);
		Assert.Equal(20, Get<Image>("Canvas/Options/SensitivityImage").rectTransform.localPosition.x);
		Start();
		Run("click Canvas/BottomBar/OptionsButton");
		Assert.Equal(20, Get<Image>("Canvas/Options/SensitivityImage").rectTransform.localPosition.x);
		// Twenty taps from 10 would give 110, but the value stops at 100.
		Run(Enumerable.Repeat("click Canvas/Options/SensitivityPlus", 20).ToArray());
		Assert.Equal(100, BalanceController.Instance.MicrophoneSensitivity);
		// Forty-one taps down from 100 would give -105, but the value stops at -100.
		Run(Enumerable.Repeat("click Canvas/Options/SensitivityMinus", 41).ToArray());
		Assert.Equal(-100, BalanceController.Instance.MicrophoneSensitivity);
	}

	[Fact]
	public void OptionsCheckBoxesToggle()
	{
		Start();
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/Image (1)");
		// Each box toggles its own check mark only; the mark in Image (0) stays shown.
		Assert.False(Shown("Canvas/Options/Image (1)/Image"));
		Assert.True(Shown("Canvas/Options/Image (0)/Image"));
		Run("click Canvas/Options/Image (1)");
		Assert.True(Shown("Canvas/Options/Image (1)/Image"));
	}

	/// <summary>
	/// Runs frames of AppScene.Frame seconds until the flap's y is within 3 of zero when middle is
	/// true, or more than 10 from zero when it is false. After 600 frames it returns the flap
	/// anyway, and the caller's assertions decide.
	/// </summary>
	private Flap WaitForFlap(int number, bool middle)
	{
		Flap flap = Get<Flap>("Canvas/LockpickTab/Flap" + number);
		for (int i = 0; i < 600 && (middle ? Mathf.Abs(flap.transform.localPosition.y) > 3 : Mathf.Abs(flap.transform.localPosition.y) <= 10); i++)
		{
			Host.Frame(AppScene.Frame);
		}
		return flap;
	}

	[Fact]
	public void LockpickingWinsWithFivePinsInTheMiddleAndFailsAfterTheLastAttempt()
	{
		Start();
		Run("click Canvas/BottomBar/LockpickButton");
		WaitForFlap(1, true);
		// A pick with flap 1 in the middle moves the lockpick to -558 and turns the flap's top
		// green.
		Run("click Canvas/LockpickTab/PickButton");
		Assert.Equal(-558, Get<Transform>("Canvas/LockpickTab/Lockpick").localPosition.x);
		Assert.Equal(new Color(0, 1, 0), Get<Image>("Canvas/LockpickTab/Flap1/Top").color);
		WaitForFlap(2, false);
		// A pick while flap 2 is away costs an attempt, so 3 becomes 2. After the 0.4 seconds, the
		// lockpick is back at -630 and flap 1 is white again.
		Run("click Canvas/LockpickTab/PickButton", "wait 0.4");
		Assert.Equal("2", Text("Canvas/LockpickTab/AttemptsLeft"));
		Assert.Equal(-630, Get<Transform>("Canvas/LockpickTab/Lockpick").localPosition.x);
		Assert.Equal(Color.white, Get<Image>("Canvas/LockpickTab/Flap1/Top").color);

		// Five picks, each with its own flap in the middle, open the lock.
		for (int i = 1; i <= 5; i++)
		{
			WaitForFlap(i, true);
			Run("click Canvas/LockpickTab/PickButton");
		}
		Assert.Equal("Click! The lock is open.", Popup());
		// An open lock resets the counter to 3 attempts and clears the flaps' colour.
		Assert.Equal("3", Text("Canvas/LockpickTab/AttemptsLeft"));
		Assert.Equal(Color.white, Get<Image>("Canvas/LockpickTab/Flap5/Top").color);

		Run("click Canvas/Popup/CloseButton");
		// Three misses use up all 3 attempts. The popup says so, and the counter is reset to 3.
		for (int i = 0; i < 3; i++)
		{
			WaitForFlap(1, false);
			Run("click Canvas/LockpickTab/PickButton", "wait 0.4");
		}
		Assert.Equal("The lock holds. You are out of attempts.", Popup());
		Assert.Equal("3", Text("Canvas/LockpickTab/AttemptsLeft"));
	}

	[Fact]
	public void ScavengeTimerStartsPausesResumesAndEndsWithAnAward()
	{
		Start();
		Run("click Canvas/BottomBar/ScavengeButton", "click Canvas/ScavengeTab/StartButton", "wait 1");
		Assert.Equal("PAUSE", Text("Canvas/ScavengeTab/StartButton/Text"));
		float fill = Get<Image>("Canvas/ScavengeTab/Clock").fillAmount;
		// The round lasts 60 seconds, as the end of this test shows, so one second fills about
		// 1/60 ≈ 0.017 of the clock.
		Assert.InRange(fill, 0.01f, 0.03f);
		Run("click Canvas/ScavengeTab/StartButton", "wait 1");
		Assert.Equal("RESUME", Text("Canvas/ScavengeTab/StartButton/Text"));
		// While paused, the clock does not move.
		Assert.Equal(fill, Get<Image>("Canvas/ScavengeTab/Clock").fillAmount);
		Run("click Canvas/ScavengeTab/StartButton");
		Assert.Equal("PAUSE", Text("Canvas/ScavengeTab/StartButton/Text"));
		// Stop ends the round at once with an award, empties the clock and resets the label to
		// START.
		Run("click Canvas/ScavengeTab/StopButton");
		Assert.Equal("START", Text("Canvas/ScavengeTab/StartButton/Text"));
		Assert.Equal(0, Get<Image>("Canvas/ScavengeTab/Clock").fillAmount);
		Assert.StartsWith("You find", Popup());

		Run("click Canvas/Popup/CloseButton", "click Canvas/ScavengeTab/StartButton", "wait 59.9");
		// At 59.9 seconds the round is still running; by 60.1 it has ended with an award.
		Assert.Null(Popup());
		Run("wait 0.2");
		Assert.StartsWith("You find", Popup());
		// Counts the EndOfTime sounds by splitting the output that PlayOneShot writes. There are
		// two: one for Stop and one for the timeout.
		Assert.Equal(2, Output.ToString().Split("sound: EndOfTime").Length - 1);
	}

	[Fact]
	public void NoiseWarningListensWhileTheMicrophoneIsOn()
	{
		Start();
		Run("click Canvas/BottomBar/ScavengeButton", "click Canvas/ScavengeTab/Microphone/MicButton");
		// Listening mutes the ambient sound by disabling its AudioSource.
		Assert.False(Get<AudioSource>("Canvas/AmbientSound").enabled);
		Assert.Equal("MicOn", Get<Image>("Canvas/ScavengeTab/Microphone/MicButton/Image").sprite.name);
		Run("mic 0.2", "wait 3");
		// Three seconds at level 0.2 fill the volume bar to between 0.3 and 0.33, which is not
		// loud enough for a warning.
		Assert.InRange(Get<Image>("Canvas/ScavengeTab/Microphone/Volume").fillAmount, 0.3f, 0.33f);
		Assert.Null(Popup());
		// At 0.8, one tenth of a second is enough for the warning popup and its sound.
		Run("mic 0.8", "wait 0.1");
		Assert.Equal("Too loud! Someone may have heard you.", Popup());
		Assert.Contains("sound: NoisePopup", Output.ToString());

		Run("focus off");
		// Losing focus empties the volume bar.
		Assert.Equal(0, Get<Image>("Canvas/ScavengeTab/Microphone/Volume").fillAmount);
		Run("click Canvas/Popup/CloseButton", "click Canvas/ScavengeTab/Microphone/MicButton");
		// Turning listening off enables the ambient sound again.
		Assert.True(Get<AudioSource>("Canvas/AmbientSound").enabled);

		Start();
		// Set after Start, because NewScene connects the microphone again. With none connected,
		// Microphone.devices is empty and Microphone.Start returns null.
		Host.MicrophoneConnected = false;
		Run("click Canvas/BottomBar/ScavengeButton", "focus on", "click Canvas/ScavengeTab/Microphone/MicButton", "mic 0.8", "wait 0.1");
		Assert.Equal("MicOn", Get<Image>("Canvas/ScavengeTab/Microphone/MicButton/Image").sprite.name);
		// With no device, the button still shows MicOn, but the bar stays empty even at level 0.8.
		Assert.Equal(0, Get<Image>("Canvas/ScavengeTab/Microphone/Volume").fillAmount);
	}

	[Fact]
	public void SavePageTabsMoveWithArrowsHiddenAtTheEnds()
	{
		Start();
		Run("click Canvas/BottomBar/SaveButton");
		// The first page has no left arrow and the last has no right arrow; the pages go
		// Characters, Storage, Map, Notes.
		Assert.False(Shown("Canvas/SaveTab/Characters/LeftArrow"));
		Run("click Canvas/SaveTab/Characters/RightArrow", "click Canvas/SaveTab/Storage/RightArrow", "click Canvas/SaveTab/Map/RightArrow");
		Assert.True(Shown("Canvas/SaveTab/Notes"));
		Assert.False(Shown("Canvas/SaveTab/Notes/RightArrow"));
		Run("click Canvas/SaveTab/Notes/LeftArrow");
		Assert.True(Shown("Canvas/SaveTab/Map"));
		Assert.False(Shown("Canvas/SaveTab/Notes"));
		Run("click Canvas/SaveTab/HelpButton");
		// The help text is shown in the common popup.
		Assert.StartsWith("Write down the state of the game", Popup());
	}

	[Fact]
	public void SaveHelpPanelSlidesAndShowsTheCurrentTabsText()
	{
		const string popup = "Canvas/SaveTab/SavePopup";
		Start();
		Run("click Canvas/BottomBar/SaveButton", "click Canvas/SaveTab/Characters/RightArrow", "click " + popup + "/ShowHideButton");
		// The background button appears only after the half-second slide, which leaves the panel
		// at y = -600.
		Assert.False(Shown(popup + "/BgButton"));
		Run("wait 0.5");
		Assert.True(Shown(popup + "/BgButton"));
		Assert.True(Shown(popup + "/ShowHideButton/HideText"));
		Assert.Equal(-600, Get<Transform>(popup).localPosition.y);
		// The panel shows the save help of the tab in view, Storage here, until RestoreHelp swaps
		// it for the restore help.
		Assert.True(Shown(popup + "/Scroll View/SaveStorage"));
		Assert.False(Shown(popup + "/Scroll View/SaveCharacters"));
		Run("click " + popup + "/RestoreHelp");
		Assert.True(Shown(popup + "/Scroll View/RestoreStorage"));
		Assert.False(Shown(popup + "/Scroll View/SaveStorage"));
		// Tapping the background slides the panel back to y = 0 and shows the Show label again.
		Run("click " + popup + "/BgButton", "wait 0.5");
		Assert.Equal(0, Get<Transform>(popup).localPosition.y);
		Assert.True(Shown(popup + "/ShowHideButton/ShowText"));
	}

	[Fact]
	public void GameStateIsSavedAtOnceAndBackOnTheNextStart()
	{
		const string group = "Canvas/SaveTab/Characters/Group/";
		Start();
		// Choose selects option 2 of the character dropdown, as the restored value below confirms.
		Run("click Canvas/BottomBar/SaveButton", "choose " + group + "Character 2", "click " + group + "Hunger/Minus");
		Run(Enumerable.Repeat("click " + group + "Fatigue/Plus", 5).ToArray());
		// Five taps stop at 4, the MaxStat that the shipped data gives.
		Assert.Equal("<b>4</b>", Text(group + "Fatigue/Text"));
		Assert.Equal("0", Text(group + "Hunger/Text"));
		// Wood goes from 0 to 0 on Minus, since it does not go below zero, then to 1 on Plus.
		Run("click Canvas/SaveTab/Characters/RightArrow", "click Canvas/SaveTab/Storage/Wood/Minus", "click Canvas/SaveTab/Storage/Wood/Plus",
			"click Canvas/SaveTab/Storage/RightArrow", "choose Canvas/SaveTab/Map/Location 3",
			"click Canvas/SaveTab/Map/Checker", "click Canvas/SaveTab/Map/Checker", "click Canvas/SaveTab/Map/Checker");
		// Three taps bring the checker to the state that shows RRText.
		Assert.True(Shown("Canvas/SaveTab/Map/Checker/RRText"));
		Run("click Canvas/SaveTab/Map/RightArrow", "type Canvas/SaveTab/Notes/Notes hello, world");

		// Everything changed above is read back after this restart, with no explicit save, so each
		// change was stored when it was made.
		Start();
		Run("click Canvas/BottomBar/SaveButton");
		Assert.Equal(2, Get<Dropdown>(group + "Character").value);
		Assert.Equal("<b>4</b>", Text(group + "Fatigue/Text"));
		Run("click Canvas/SaveTab/Characters/RightArrow");
		Assert.Equal("WOOD 1", Text("Canvas/SaveTab/Storage/Wood/Text"));
		Run("click Canvas/SaveTab/Storage/RightArrow");
		Assert.Equal(3, Get<Dropdown>("Canvas/SaveTab/Map/Location").value);
		Assert.True(Shown("Canvas/SaveTab/Map/Checker/RRText"));
		// The checker goes on cycling from its restored state: a fourth tap hides both marks, and
		// a fifth shows the image again.
		Run("click Canvas/SaveTab/Map/Checker");
		Assert.False(Shown("Canvas/SaveTab/Map/Checker/Image"));
		Assert.False(Shown("Canvas/SaveTab/Map/Checker/RRText"));
		Run("click Canvas/SaveTab/Map/Checker");
		Assert.True(Shown("Canvas/SaveTab/Map/Checker/Image"));
		Run("click Canvas/SaveTab/Map/RightArrow");
		Assert.Equal("hello, world", Get<InputField>("Canvas/SaveTab/Notes/Notes").text);
	}

	[Fact]
	public void PressedButtonsTakeThePressedColourWhileHeld()
	{
		Start();
		Run("click Canvas/BottomBar/OptionsButton");
		ChangeTextButton button = Get<ChangeTextButton>("Canvas/Options/AboutApp");
		Text label = Get<Text>("Canvas/Options/AboutApp/Text");
		// The pointer handlers are called directly with null event data, so no tap and no onClick
		// take place.
		button.OnPointerDown(null);
		Assert.Equal(button.PressedColor, label.color);
		button.OnPointerExit(null);
		Assert.Equal(Color.white, label.color);
		// Coming back over the button while it is held restores the pressed colour.
		button.OnPointerEnter(null);
		Assert.Equal(button.PressedColor, label.color);
		button.OnPointerUp(null);
		Assert.Equal(Color.white, label.color);

		Run("click Canvas/BottomBar/LockpickButton");
		GameButton pick = Get<GameButton>("Canvas/LockpickTab/PickButton");
		pick.OnPointerDown(null);
		// A GameButton colours its child Image instead of a label.
		Assert.Equal(pick.PressedColor, Get<Image>("Canvas/LockpickTab/PickButton/Image").color);
		pick.OnPointerUp(null);
		Assert.Equal(Color.white, Get<Image>("Canvas/LockpickTab/PickButton/Image").color);
	}

	[Fact]
	public void ScriptsTestLogsScriptsWithBrokenTags()
	{
		Start();
		// gui presses the OnGUI button of that label during the next frame. The shipped scripts
		// log no error.
		Run("gui ScriptsTest");
		Assert.DoesNotContain("Error in script", Errors.ToString());
		ScriptsDataController scripts = Get<ScriptsDataController>("GoogleSheetsManager/ScriptsData");
		// Of these two scripts, only the one whose <B> tag is left open is reported, by its Id.
		scripts.DataArray = new[] { new ScriptsData { Id = 5, English = "<B>open" }, new ScriptsData { Id = 6, English = "<b>closed</b>" } };
		Run("gui ScriptsTest");
		Assert.Equal(new[] { "Error in script: 5" }, Errors.ToString().Split('\n').Where(line => line.StartsWith("Error")).ToArray());
	}

	/// <summary>
	/// A private subclass, so its Instance belongs to this test alone and starts with Count at 0.
	/// </summary>
	private sealed class Counter : Singleton<Counter>
	{
		public int Count;
	}

	[Fact]
	public void UtilitiesServeTheirCallers()
	{
		Start();
		int unlocked = 0;
		// The action runs only once both names are unlocked, and it runs once.
		var join = new Lock(new[] { "a", "b" }, () => unlocked++);
		join.Unlock("a");
		Assert.Equal(0, unlocked);
		join.Unlock("b");
		Assert.Equal(1, unlocked);

		int fired = 0;
		// A task due after 0.1 seconds has run once by the end of a 0.2-second wait.
		Scheduler.Instance.AddTask(0.1f, () => fired++);
		Run("wait 0.2");
		Assert.Equal(1, fired);

		// AddComponent on an active object in a loaded scene runs Awake at once, so Instance
		// already names this component.
		CodeMeasure measure = new GameObject("Measure").AddComponent<CodeMeasure>();
		Assert.Same(measure, CodeMeasure.Instance);
		Run("wait 0.1");
		measure.StopAndDebug("took ");
		// The elapsed time follows the given prefix as digits on standard error.
		Assert.Matches("took [0-9]+", Errors.ToString());

		// Halfway from (0, 0, 2) to (10, 4, 4) is (5, 2, 3). A t of 2 is clamped to the end point.
		Assert.Equal(new Vector3(5, 2, 3), BrateNo.Lerp(new Vector3(0, 0, 2), new Vector3(10, 4, 4), 0.5f));
		Assert.Equal(new Vector3(10, 4, 4), BrateNo.Lerp(new Vector3(0, 0, 2), new Vector3(10, 4, 4), 2));
		Counter.Instance.Count++;
		Assert.Equal(1, Counter.Instance.Count);

		var parent = new GameObject("Sprites");
		// Bounds are set by hand, since no renderer computes them here.
		parent.AddComponent<SpriteRenderer>().bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(2, 2, 0));
		var child = new GameObject("Child");
		child.transform.SetParent(parent.transform);
		child.AddComponent<SpriteRenderer>().bounds = new Bounds(new Vector3(4, 1, 0), new Vector3(2, 2, 0));
		// The parent covers -1..1 on x and y, and the child covers 3..5 on x and 0..2 on y.
		// Together they cover -1..5 by -1..2, which gives a size of (6, 3) and a centre of (2,
		// 0.5).
		SpriteHelper.GetCompoundSize(parent, out Vector3 center, out Vector3 size);
		Assert.Equal(new Vector3(2, 0.5f, 0), center);
		Assert.Equal(new Vector3(6, 3, 0), size);
	}
}
