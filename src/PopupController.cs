/*
 * A single info popup that other code opens through the static Instance, hidden by Awake at load.
 * ShowPopup sets the localized text id and a font size of 50 unless given. It is ignored while a
 * popup is open, so a second message is dropped until OnCloseButton runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles game info popup
/// </summary>
public class PopupController : MonoBehaviour
{
    public LanguageItem text;

    private bool isOpen;

    public static PopupController Instance;

    private void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Show info
    /// </summary>
    public void ShowPopup(string textId, int textSize = 50)
    {
        if (!isOpen)
        {
            text.TextId = textId;
            text.transform.GetComponent<Text>().fontSize = textSize;
            LanguageManager.Instance.RefreshLanguageItem(text);
            gameObject.SetActive(true);
            isOpen = true;
        }
    }

    /// <summary>
    /// Hide info
    /// </summary>
    public void OnCloseButton()
    {
        gameObject.SetActive(false);
        isOpen = false;
    }
}
