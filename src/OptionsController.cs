using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Options class
/// </summary>
public class OptionsController : MonoBehaviour
{
    public Button AboutApp;
    public Button AboutScavenge;
    public Button AboutLockpick;
    public Button DownloadData;
    public Button LanguagesButton;
    public Button Exit;
    public List<Button> Languages;
    public Color CurrentLanguageColor;
    public Color OtherLanguagesColor;
    public Image SensitivityImage;

    private SaveableItem[] saveables;
    private bool languagesOpen;

    private void Awake()
    {
        // Collected once, including inactive children, so reset also clears items on hidden pages.
        saveables = UIController.Instance.transform.GetComponentsInChildren<SaveableItem>(true);

        // If not a windows standalone build
        if (Application.platform != RuntimePlatform.WindowsPlayer)
        {
            // Disable Exit button
            Exit.gameObject.SetActive(false);
        }
    }

    public void Start()
    {
        // The layout is rebuilt before scrolling so the scroll position and bar size apply to
        // final content sizes.
        Canvas.ForceUpdateCanvases();
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetComponent<RectTransform>());

        transform.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
        transform.GetComponentInChildren<Scrollbar>().size = 0.24f;
        // The marker moves 2 units per sensitivity point: -100..100 maps to -200..200.
        SensitivityImage.rectTransform.localPosition = new Vector3(BalanceController.Instance.MicrophoneSensitivity * 2, 0, 0);

        UpdateLanguageColor(LanguageManager.Instance.CurrentLanguage);
    }

    /// <summary>
    /// Set chosen language
    /// </summary>
    public void SetLanguage(int languageId)
    {
        // Entry point for UI events, which pass an int; the id must match the LANGUAGE enum
        // values.
        SetLanguage((LanguageManager.LANGUAGE) languageId);
    }

    /// <summary>
    /// Set chosen language
    /// </summary>
    public void SetLanguage(LanguageManager.LANGUAGE language)
    {
        // If language is avaliable
        if (LanguageManager.Instance.IsLanguageAvaliable(language))
        {
            // Make it an actual language
            LanguageManager.Instance.SetLanguage(language);
            UpdateLanguageColor(language);
        }
        else
        {
            // Shot a popup
            PopupController.Instance.ShowPopup("Language_Not_Avaliable");
        }
    }

    /// <summary>
    /// Update language color
    /// </summary>
    private void UpdateLanguageColor(LanguageManager.LANGUAGE language)
    {
        // Update their colors
        for (int i = 0; i < Languages.Count; i++)
        {
            // Language buttons must be ordered by the enum value they stand for.
            if (i == (int)language)
            {
                Languages[i].GetComponent<Text>().color = CurrentLanguageColor;
            }
            else
            {
                Languages[i].GetComponent<Text>().color = OtherLanguagesColor;
            }
        }
    }

    /// <summary>
    /// Reset saved data
    /// </summary>
    public void ResetSavedData()
    {
        // Saved values are cleared only after confirmation; each item deletes its key and reloads
        // its default.
        PopupQuestionController.Instance.ShowPopup("Want_Reset", () =>
        {
            // Loop through all saveable items
            foreach (SaveableItem saveableItem in saveables)
            {
                saveableItem.OnReset();
            }

            // Hide popup
            PopupQuestionController.Instance.OnClose();
        }, () =>
        {
            // Hide popup
            PopupQuestionController.Instance.OnClose();
        });
    }

    /// <summary>
    /// Open "About App" script
    /// </summary>
    public void OpenAboutApp()
    {
        // Disable options page
        UIController.Instance.SwitchOptionsEnabled();

        // Open the script
        ScriptsController.Instance.OpenScriptPage(9997);
    }

    /// <summary>
    /// Open "How to play Scavenge" script
    /// </summary>
    public void OpenAboutScavenge()
    {
        // Disable options page
        UIController.Instance.SwitchOptionsEnabled();

        // Open the script
        ScriptsController.Instance.OpenScriptPage(9998);
    }

    /// <summary>
    /// Open "How to play Lockpick" script
    /// </summary>
    public void OpenAboutLockpick()
    {
        // Disable options page
        UIController.Instance.SwitchOptionsEnabled();

        // Open the script
        ScriptsController.Instance.OpenScriptPage(9999);
    }

    /// <summary>
    /// Download latest data
    /// </summary>
    public void OnDownloadData()
    {
        // Disable options page
        UIController.Instance.SwitchOptionsEnabled();

        GoogleSheetsManager.Instance.CheckForUpdates();
    }

    /// <summary>
    /// Show all languages
    /// </summary>
    public void OnLanguagesButton()
    {
        languagesOpen = !languagesOpen;
        for (int i = 0; i < Languages.Count; i++)
        {
            Languages[i].gameObject.SetActive(languagesOpen);
        }

        // After collapsing, the layout is rebuilt and the view scrolled to top so it does not hang
        // past the shorter content.
        if (!languagesOpen)
        {
            Canvas.ForceUpdateCanvases();
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetComponent<RectTransform>());

            transform.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
        }
        LanguagesButton.transform.parent.Find("LanguagesArrow").GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0,0, languagesOpen ? -90 : 0));
    }

    /// <summary>
    /// Update checkbox toggle
    /// </summary>
    public void UpdateCheckButton(int id)
    {
        // Get image on/off and set opposite bool
        GameObject image = transform.Find("Image (" + id + ")/Image").gameObject;
        image.SetActive(!image.activeSelf);
    }

    /// <summary>
    /// Exit app
    /// </summary>
    public void OnExit()
    {
        PopupQuestionController.Instance.ShowPopup("Want_Exit", () =>
        {
            Application.Quit();
        }, () =>
        {
            // Hide popup
            PopupQuestionController.Instance.OnClose();
        });
    }

    /// <summary>
    /// Increase sensitivity
    /// </summary>
    public void IncreaseMicrophoneSensitivity()
    {
        // Steps of 5 stay within -100..100 only if the start value is a multiple of 5.
        BalanceController.Instance.MicrophoneSensitivity = BalanceController.Instance.MicrophoneSensitivity == 100 ? 100 : BalanceController.Instance.MicrophoneSensitivity + 5;
        // Stored at once so the setting survives restarts.
        PlayerPrefs.SetInt(BalanceController.Instance.SensitivityKey, BalanceController.Instance.MicrophoneSensitivity);
        SensitivityImage.rectTransform.localPosition = new Vector3(BalanceController.Instance.MicrophoneSensitivity * 2, 0, 0);
    }

    /// <summary>
    /// Decrease sensitivity
    /// </summary>
    public void DecreaseMicrophoneSensitivity()
    {
        BalanceController.Instance.MicrophoneSensitivity = BalanceController.Instance.MicrophoneSensitivity == -100 ? -100 : BalanceController.Instance.MicrophoneSensitivity - 5;
        PlayerPrefs.SetInt(BalanceController.Instance.SensitivityKey, BalanceController.Instance.MicrophoneSensitivity);
        SensitivityImage.rectTransform.localPosition = new Vector3(BalanceController.Instance.MicrophoneSensitivity * 2, 0, 0);
    }
}
