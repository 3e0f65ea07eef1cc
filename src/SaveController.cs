/*
 * Pages through the save screen's tabs in the fixed order Characters, Storage, Map, Notes, with no
 * wrap at either end. Awake collects the SaveTab children, wires every tab's arrows to the same
 * previous and next handlers, and shows the starting Characters tab. CurrentTab is also read by
 * SavePopup to pick its help text.
 */
using UnityEngine;

/// <summary>
/// Main class for Save page
/// </summary>
public class SaveController : MonoBehaviour
{
    private SaveTab[] AllTabs;
    public SaveTabType CurrentTab;

    private void Awake()
    {
        CurrentTab = SaveTabType.Characters;
        // Without includeInactive only tabs active at Awake are found, so every tab must start
        // active. ActivateCurrentTab then hides all but one.
        AllTabs = transform.GetComponentsInChildren<SaveTab>();
        for (int i = 0; i < AllTabs.Length; i++)
        {
            AllTabs[i].LeftArrow.onClick.AddListener(() => {
                OnPreviousTab();
            });
            AllTabs[i].RightArrow.onClick.AddListener(() => {
                OnNextTab();
            });
        }
        ActivateCurrentTab();
    }

    /// <summary>
    /// On help button
    /// </summary>
    public void OnHelp()
    {
        PopupController.Instance.ShowPopup("Save_Map_Help");
    }

    /// <summary>
    /// Go to next tab
    /// </summary>
    private void OnNextTab()
    {
        // Notes has no case, so next on the last tab keeps Notes.
        switch (CurrentTab)
        {
            case SaveTabType.Characters:
                CurrentTab = SaveTabType.Storage;
                break;
            case SaveTabType.Storage:
                CurrentTab = SaveTabType.Map;
                break;
            case SaveTabType.Map:
                CurrentTab = SaveTabType.Notes;
                break;
        }
        ActivateCurrentTab();
    }

    /// <summary>
    /// Go to previous tab
    /// </summary>
    private void OnPreviousTab()
    {
        // Characters has no case, so previous on the first tab stays put.
        switch (CurrentTab)
        {
            case SaveTabType.Storage:
                CurrentTab = SaveTabType.Characters;
                break;
            case SaveTabType.Map:
                CurrentTab = SaveTabType.Storage;
                break;
            case SaveTabType.Notes:
                CurrentTab = SaveTabType.Map;
                break;
        }
        ActivateCurrentTab();
    }

    /// <summary>
    /// Make current tab active
    /// </summary>
    private void ActivateCurrentTab()
    {
        for (int i = 0; i < AllTabs.Length; i++)
        {
            if (AllTabs[i].Type == CurrentTab)
            {
                AllTabs[i].gameObject.SetActive(true);
                // The first tab hides its left arrow and the last its right arrow. Each tab has
                // its own arrows, so the others keep both.
                if (AllTabs[i].Type == SaveTabType.Characters)
                {
                    AllTabs[i].LeftArrow.gameObject.SetActive(false);
                }
                if (AllTabs[i].Type == SaveTabType.Notes)
                {
                    AllTabs[i].RightArrow.gameObject.SetActive(false);
                }
            }
            else
            {
                AllTabs[i].gameObject.SetActive(false);
            }
        }
    }
}
