/*
 * A single yes/no popup, reached through the static Instance, that keeps one confirm and one
 * denial callback. A ShowPopup call while it is open is ignored and keeps the earlier text and
 * callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles popup
/// </summary>
public class PopupQuestionController : MonoBehaviour
{
    public LanguageItem text;

    private bool isOpen;
    private ActionDelegate onConfirm;
    private ActionDelegate onDenial;

    public static PopupQuestionController Instance;

    private void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Show popup
    /// </summary>
    public void ShowPopup(string textId, ActionDelegate confirm, ActionDelegate denial)
    {
        if (!isOpen)
        {
            text.TextId = textId;
            onConfirm = confirm;
            onDenial = denial;
            LanguageManager.Instance.RefreshLanguageItem(text);
            gameObject.SetActive(true);
            isOpen = true;
        }
    }

    /// <summary>
    /// On popup close
    /// </summary>
    public void OnClose()
    {
        gameObject.SetActive(false);
        isOpen = false;
    }

    /// <summary>
    /// Do 'Confirm' action
    /// </summary>
    public void OnConfirm()
    {
        // Runs the callback but leaves the popup open. Callers close it themselves through
        // OnClose, as the reset callbacks in OptionsController do.
        if (onConfirm != null)
        {
            onConfirm();
        }
    }

    /// <summary>
    /// Do 'Denial' action
    /// </summary>
    public void OnDenial()
    {
        if (onDenial != null)
        {
            onDenial();
        }
    }
}
