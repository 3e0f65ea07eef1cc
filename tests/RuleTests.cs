/*
 * Tests the app's rules and error paths through the AppTest harness, which starts the app, runs
 * text commands such as click, wait, mic, focus, gui and back, and reads scene objects by their
 * hierarchy paths. Most tests call Start first and then check what the UI, PlayerPrefs, the Popup
 * text or the Errors and Output logs show afterwards. Each test sets up its own data, for example
 * script pages or written sheets, before it drives the app. The CSV and Lock tests call their
 * classes directly, with no scene.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityGoogleSheets;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class RuleTests : AppTest
{
	/// <summary>
	/// Target type for CsvReader, with one field of each converted kind: string, int, float, enum
	/// and bool. The header's Unknown column has no matching field.
	/// </summary>
	private class Row
	{
		public string Name;
		public int Count;
		public float Share;
		public StorageType Kind;
		public bool Flag;
	}

	[Fact]
	public void CsvReaderSplitsQuotedCellsAndConvertsEachByItsFieldType()
	{
		// The first record's quoted cell holds a comma, doubled quotes and a newline. The blank
		// line and the all-comma line are expected to yield no row. The last row has only two
		// cells, so Share keeps its default of 0.
		Row[] rows = CsvReader.Read<Row>("Name,Count,Share,Kind,Flag,Unknown\r\n\"a, \"\"b\"\"\nc\",12,0.5,Components,true,x\r\n\n,,,,\nlast,-3");
		Assert.Equal(2, rows.Length);
		Assert.Equal("a, \"b\"\nc", rows[0].Name);
		Assert.Equal(12, rows[0].Count);
		Assert.Equal(0.5f, rows[0].Share);
		Assert.Equal(StorageType.Components, rows[0].Kind);
		Assert.True(rows[0].Flag);
		Assert.Equal("last", rows[1].Name);
		Assert.Equal(-3, rows[1].Count);
		Assert.Equal(0, rows[1].Share);
		// A trailing empty cell is expected to leave a string field null, not empty.
		Assert.Null(CsvReader.Read<TextsData>("Id,English,Polish\nA,text,")[0].Polish);
	}

	[Fact]
	public void FlapWinsOnlyWithinTheOffsetAndMovesBetweenItsLimits()
	{
		Start();
		Run("click Canvas/BottomBar/LockpickButton");
		Flap flap = Get<Flap>("Canvas/LockpickTab/Flap1");
		// The expected extremes sit inside ±200 by the end piece's height plus 20 plus 1. For
		// example, a Top 30 tall gives 200 - 30 - 20 - 1 = 149.
		float top = 200 - Get<RectTransform>("Canvas/LockpickTab/Flap1/Top").sizeDelta.y - 20 - 1;
		float bottom = -200 + Get<RectTransform>("Canvas/LockpickTab/Flap1/Bottom").sizeDelta.y + 20 + 1;
		float highest = float.MinValue;
		float lowest = float.MaxValue;
		// 400 frames must be enough for the flap to reach both limits, or the two Equal checks
		// fail.
		for (int i = 0; i < 400; i++)
		{
			Host.Frame(AppScene.Frame);
			highest = Mathf.Max(highest, flap.transform.localPosition.y);
			lowest = Mathf.Min(lowest, flap.transform.localPosition.y);
		}
		Assert.Equal(top, highest, 3);
		Assert.Equal(bottom, lowest, 3);

		bool? won = null;
		// An offset of -4 must count as a win, and the flap keeps its position.
		flap.transform.localPosition = new Vector3(0, -4, 0);
		flap.Resolve(victory => won = victory);
		Run("wait 1");
		Assert.True(won);
		Assert.Equal(-4, flap.transform.localPosition.y);

		won = null;
		// At 4.1 the loss shows at once as a red Top image. The callback only reports it after a
		// wait of about 0.4 s, and by then the flap has moved.
		flap.transform.localPosition = new Vector3(0, 4.1f, 0);
		flap.Resolve(victory => won = victory);
		Assert.Null(won);
		Assert.Equal(new Color(1, 0, 0), Get<Image>("Canvas/LockpickTab/Flap1/Top").color);
		Run("wait 0.4");
		Assert.False(won);
		Assert.NotEqual(4.1f, flap.transform.localPosition.y);
	}

	[Fact]
	public void SchedulerFiresEachTaskOnceAfterItsTime()
	{
		Start();
		int fired = 0;
		int atOnce = 0;
		// The 0.5 s task must stay silent at 0.4 s and have fired by 0.6 s. The zero-delay task
		// fires within the first wait, and neither task fires again during the extra second.
		Scheduler.Instance.AddTask(0.5f, () => fired++);
		Scheduler.Instance.AddTask(0, () => atOnce++);
		Run("wait 0.4");
		Assert.Equal(0, fired);
		Assert.Equal(1, atOnce);
		Run("wait 0.2", "wait 1");
		Assert.Equal(1, fired);
		Assert.Equal(1, atOnce);
	}

	[Fact]
	public void LockCountsDuplicateNamesAndIgnoresUnknownOnes()
	{
		int unlocked = 0;
		var join = new Lock(() => unlocked++);
		// Setting "a" twice needs two unlocks. Unlocking the unknown "b" changes nothing, and a
		// third unlock of "a" does not call the callback again.
		join.SetLock("a");
		join.SetLock("a");
		join.Unlock("b");
		join.Unlock("a");
		Assert.Equal(0, unlocked);
		join.Unlock("a");
		join.Unlock("a");
		Assert.Equal(1, unlocked);
	}

	[Fact]
	public void ScriptLinksOpenTheirNumberAndOtherwiseGoToMain()
	{
		Start();
		Get<ScriptsDataController>("GoogleSheetsManager/ScriptsData").DataArray = new[]
		{
			new ScriptsData { Id = 10, English = "> two #20#.\n> none\n> bad #x#." },
			new ScriptsData { Id = 20, English = "<t>two &bull; page" },
		};
		const string link = "Canvas/ScriptTab/Scroll View/Content/OriginalButton(Clone)";
		// The page is reopened on each pass because a click may leave it. Link 1 targets page 20
		// and keeps the tab shown. Link 2 has no number and link 3 has the non-numeric "x", so
		// both leave the tab.
		for (int i = 1; i <= 3; i++)
		{
			ScriptsController.Instance.OpenScriptPage("10");
			// Each "> " line becomes a link button, and each # in its text shows as a space.
			Assert.Equal(new[] { "two  20.", "none", "bad  x." }, Links());
			Run("click " + link + "[" + i + "]");
			Assert.Equal(i == 1, Shown("Canvas/ScriptTab"));
		}
		ScriptsController.Instance.OpenScriptPage("20");
		// "<t>" is expected to render as a tab and "&bull;" as " - ", giving two spaces on each
		// side.
		Assert.Equal("\ttwo  -  page", Text("Canvas/ScriptTab/Scroll View/Content/OriginalTextField(Clone)"));
	}

	[Fact]
	public void ScriptsTestReportsReopenedOverlappingAndTagsAfterLinkMarks()
	{
		Start();
		Get<ScriptsDataController>("GoogleSheetsManager/ScriptsData").DataArray = new[]
		{
			new ScriptsData { Id = 1, English = "<b>a<i>b</i></b> <i>c</i>" },
			new ScriptsData { Id = 2, English = "<b>a<b>b</b></b>" },
			new ScriptsData { Id = 3, English = "<i>a<b>b</i>c</b>" },
			new ScriptsData { Id = 4, English = "> go #5#.<b>x</b>" },
			new ScriptsData { Id = 5, English = "<i>a</i> <i>b" },
			new ScriptsData { Id = 6, English = "x #<b>y</b>" },
			new ScriptsData { Id = 7, English = "x #.<i>y</i>" },
			new ScriptsData { Id = 8, English = "x #<i>y</i>" },
		};
		Run("gui ScriptsTest");
		// Page 1 nests different tags and passes. The others each hold one fault the test name
		// lists: a reopened b (2), overlapping tags (3), a tag after a link mark (4), an unclosed
		// i (5), or tags after # marks (6 to 8).
		Assert.Equal(new[] { "Error in script: 2", "Error in script: 3", "Error in script: 4", "Error in script: 5", "Error in script: 6", "Error in script: 7",
			"Error in script: 8" },
			Errors.ToString().Split('\n').Where(line => line.StartsWith("Error")).ToArray());
	}

	[Fact]
	public void SaveTabsStayPutPastTheFirstAndLastTab()
	{
		Start();
		Run("click Canvas/BottomBar/SaveButton");
		SaveController save = Get<SaveController>("Canvas/SaveTab");
		// Left on the first tab keeps Characters. The Characters panel's right arrow follows
		// CurrentTab, so on Notes it stays on Notes.
		Get<Button>("Canvas/SaveTab/Characters/LeftArrow").onClick.Invoke();
		Assert.Equal(SaveTabType.Characters, save.CurrentTab);
		save.CurrentTab = SaveTabType.Notes;
		Get<Button>("Canvas/SaveTab/Characters/RightArrow").onClick.Invoke();
		Assert.Equal(SaveTabType.Notes, save.CurrentTab);
		Assert.True(Shown("Canvas/SaveTab/Notes"));
	}

	[Fact]
	public void TimerStopDrawsNoAwardBeforeAnyTimePassed()
	{
		Start();
		// Stopping before any start must show no popup and log no EndOfTime.
		Run("click Canvas/BottomBar/ScavengeButton", "click Canvas/ScavengeTab/StopButton");
		Assert.Null(Popup());
		Assert.DoesNotContain("EndOfTime", Output.ToString());
		// Pressing Start twice before Stop still draws an award and hides the stop text and the
		// clock sound.
		Run("click Canvas/ScavengeTab/StartButton", "click Canvas/ScavengeTab/StartButton", "click Canvas/ScavengeTab/StopButton");
		Assert.StartsWith("You find", Popup());
		Assert.False(Shown("Canvas/ScavengeTab/StopButton/StopText"));
		Assert.False(Shown("Canvas/ScavengeTab/ClockSound"));
	}

	[Fact]
	public void NoiseWarningWaitsOutItsCooldowns()
	{
		Start();
		// At mic level 0.8 the first warning comes between 1.9 and 2.1 s. After closing it, the
		// next one comes between 4.8 and 5.0 s later.
		Run("click Canvas/BottomBar/ScavengeButton", "mic 0.8", "click Canvas/ScavengeTab/Microphone/MicButton", "wait 1.9");
		Assert.Null(Popup());
		Run("wait 0.2");
		Assert.NotNull(Popup());
		Run("click Canvas/Popup/CloseButton", "wait 4.8");
		Assert.Null(Popup());
		Run("wait 0.2");
		Assert.NotNull(Popup());

		// A timer start and stop, followed by closing the popup, also gives a wait with no warning
		// for at least 4.8 s.
		Run("click Canvas/Popup/CloseButton", "wait 5", "click Canvas/ScavengeTab/StartButton", "click Canvas/ScavengeTab/StopButton",
			"click Canvas/Popup/CloseButton", "wait 4.8");
		Assert.Null(Popup());
		// Losing and regaining focus restarts the roughly 2 s wait before the first warning.
		Run("focus off", "focus on", "wait 1.9");
		Assert.Null(Popup());
		Run("wait 0.2");
		Assert.NotNull(Popup());
	}

	[Fact]
	public void SavedLanguageThatIsNoLongerAvailableFallsBackToEnglish()
	{
		// The sheet written at version 2 swaps "Polish_Avaliable,1" for "Polish_Avaliable,0", so
		// Polish is chosen and saved, then dropped by the download.
		WriteSheets(2, "Polish_Avaliable,1", "Polish_Avaliable,0");
		Start();
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/LanguagesButton", "click Canvas/Options/Polish",
			"click Canvas/Options/DownloadData", "wait 0.1");
		// The second Start reads the saved choice and must fall back to English, storing 0 and
		// showing English labels.
		Start();
		Assert.Equal(LanguageManager.LANGUAGE.English, LanguageManager.Instance.CurrentLanguage);
		Assert.Equal(0, PlayerPrefs.GetInt("Language"));
		Assert.Equal("Main", Text("Canvas/BottomBar/MainButton/Text"));
	}

	[Fact]
	public void DownloadOfAnEqualVersionOrAFailedOneChangesNothing()
	{
		Start();
		// With no sheets written, the download fails. The error is logged and the loading screen
		// does not stay up.
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/DownloadData", "wait 0.1");
		Assert.Contains("Download of Balance failed", Errors.ToString());
		Assert.False(Shown("Canvas/Loading"));

		// A download written at version 1 must leave the old text in place and store no Texts
		// sheet.
		WriteSheets(1, "Do you want to exit?", "Leave now?");
		Run("click Canvas/BottomBar/OptionsButton", "click Canvas/Options/DownloadData", "wait 0.1", "back");
		Assert.Equal("Do you want to exit?", Text("Canvas/PopupQuestion/Text"));
		Assert.False(PlayerPrefs.HasKey(GoogleSheetsManager.SavedSheetKey + "Texts"));
	}

	[Fact]
	public void SaveableItemWritesItsDefaultOnTheFirstReadAndAfterReset()
	{
		Start();
		// Group_Character is written with its default as soon as the app starts, but Map_Checker
		// is not written until the Map tab is shown.
		Assert.Equal(0, PlayerPrefs.GetInt("Group_Character", -1));
		Assert.False(PlayerPrefs.HasKey("Map_Checker"));
		Run("click Canvas/BottomBar/SaveButton", "click Canvas/SaveTab/Characters/RightArrow", "click Canvas/SaveTab/Storage/RightArrow");
		Assert.Equal(0, PlayerPrefs.GetInt("Map_Checker", -1));
		// Reset must write the default 0 again and clear the checker's image.
		Run("click Canvas/SaveTab/Map/Checker", "click Canvas/BottomBar/OptionsButton", "click Canvas/Options/Reset", "click Canvas/PopupQuestion/Yes");
		Assert.Equal(0, PlayerPrefs.GetInt("Map_Checker", -1));
		Assert.False(Shown("Canvas/SaveTab/Map/Checker/Image"));
	}

	[Fact]
	public void StatDropdownOffersZeroToMaxStat()
	{
		Start();
		// The options run from 0 up to the maximum stat, here 4.
		Assert.Equal(new[] { "0", "1", "2", "3", "4" }, Get<Dropdown>("Canvas/SaveTab/Characters/Group/StatDropdown").options.Select(option => option.text));
	}

	[Fact]
	public void BalanceParsesOnAMachineSetToPolish()
	{
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// pl-PL uses a comma as its decimal separator, so 0.8 only parses if the balance data is
		// read without the thread's culture.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
		try
		{
			Start();
			Assert.Equal(0.8f, BalanceController.Instance.GameMaxFillPercent);
			Assert.Equal(60, BalanceController.Instance.TimerSeconds);
		}
		finally
		{
			// The culture is restored in finally so that later tests on this thread are not
			// affected by it.
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}
}
