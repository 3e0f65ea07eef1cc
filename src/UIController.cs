/*
 * Switches between five menu tabs by activating only the tab that matches the current MENU_STATE.
 * Every switch also disables that tab's own nav button and closes the options panel. SetState
 * remembers the state it left, and the Android back key uses this for one step back, then falls
 * back to Main and finally to an exit prompt. The ambient sound setting is stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public GameObject MainTab;
	public GameObject SaveTab;
	public GameObject LockpickTab;
	public GameObject ScavengeTab;
	public GameObject ScriptTab;

	public Button MainButton;
	public Button SaveButton;
	public Button LockpickButton;
	public Button ScavengeButton;
	public Button SoundButton;
	public AudioSource AmbientSound;
	public Sprite SoundOn;
	public Sprite SoundOff;
	public Button OptionsButton;
	public Sprite OptionsOn;
	public Sprite OptionsOff;
	public GameObject Options;

	private string soundKey = "IsSoundOn";
	private MENU_STATE state;
	private MENU_STATE previousState;
	private int soundIsOn;
	public static UIController Instance;

	private void Awake()
    {
		Instance = this;
	}

	void Start()
	{
		state = MENU_STATE.NONE;
		previousState = MENU_STATE.NONE;
		// At startup previousState becomes NONE.
		SetState(MENU_STATE.Main);
		ResetAmbient();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if (previousState != MENU_STATE.NONE)
				{
					// Clearing the remembered state makes the next back press go to Main. For
					// example, after Main, Scavenge, Script, one back press reaches Scavenge and
					// the next reaches Main.
					SetState(previousState, true);
					previousState = MENU_STATE.NONE;
				}
				else if (state != MENU_STATE.Main)
				{
					SetState(MENU_STATE.Main, true);
				}
				else
				{
					PopupQuestionController.Instance.ShowPopup("Want_Exit", () => { Application.Quit(); }, () => { PopupQuestionController.Instance.OnClose(); });
				}
			}
			else if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				// In the Windows editor, Escape toggles the options panel instead.
				SwitchOptionsEnabled();
			}
		}
	}

	/// <summary>
	/// Int overload for UI events; the values follow MENU_STATE, so 4 is Script and -1 is NONE.
	/// </summary>
	public void SetState(int stateId)
	{
		SetState((MENU_STATE)stateId);
	}

	public void SetState(MENU_STATE newState, bool fromBack = false)
	{
		// Back navigation passes true so that returning does not overwrite the remembered state.
		if (!fromBack)
		{
			previousState = state;
		}
		state = newState;

		switch (state)
		{
			case MENU_STATE.Main:
				break;
			case MENU_STATE.Save:
				break;
			case MENU_STATE.Lockpick:
				break;
			case MENU_STATE.Scavenge:
				break;
		}

		MainTab.SetActive(state == MENU_STATE.Main);
		SaveTab.SetActive(state == MENU_STATE.Save);
		LockpickTab.SetActive(state == MENU_STATE.Lockpick);
		ScavengeTab.SetActive(state == MENU_STATE.Scavenge);
		ScriptTab.SetActive(state == MENU_STATE.Script);
		Options.SetActive(false);
		OptionsButton.image.sprite = OptionsOff;

		// Script has no nav button; each of the others is disabled only on its own tab.
		MainButton.interactable = state != MENU_STATE.Main;
		SaveButton.interactable = state != MENU_STATE.Save;
		LockpickButton.interactable = state != MENU_STATE.Lockpick;
		ScavengeButton.interactable = state != MENU_STATE.Scavenge;
	}

	public MENU_STATE GetMenuState()
	{
		return state;
	}

	public void ResetAmbient()
	{
		// Defaults to 1, meaning sound on, when the key has never been saved.
		soundIsOn = PlayerPrefs.GetInt(soundKey, 1);
		AmbientSound.gameObject.SetActive(soundIsOn == 1);
		// The icon follows activeInHierarchy, so it shows off while any parent of the sound object
		// is inactive.
		SoundButton.image.sprite = AmbientSound.gameObject.activeInHierarchy ? SoundOn : SoundOff;
	}

	public void SwitchAmbientEnabled()
	{
		// Flips between 0 and 1: (1 + 1) % 2 = 0 and (0 + 1) % 2 = 1. The choice is saved at once.
		soundIsOn = (soundIsOn + 1) % 2;
		PlayerPrefs.SetInt(soundKey, soundIsOn);
		AmbientSound.gameObject.SetActive(soundIsOn == 1);
		SoundButton.image.sprite = AmbientSound.gameObject.activeInHierarchy ? SoundOn : SoundOff;
	}

	public void SwitchOptionsEnabled()
	{
		Options.SetActive(!Options.activeInHierarchy);
		OptionsButton.image.sprite = Options.activeInHierarchy ? OptionsOn : OptionsOff;
	}

	#region States
	public enum MENU_STATE
	{
		NONE = -1,
		Main, Save, Lockpick, Scavenge, Script
	}
	#endregion
}
