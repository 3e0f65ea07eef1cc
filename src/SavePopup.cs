/*
 * A help panel that slides between a start y and a final y lowered by the height of its Scroll
 * View, and shows the save or restore help text for the save screen's current tab.
 * OnShowHideButton starts a slide. Update moves the panel over AnimTime seconds and, only at the
 * end, flips isOpen and updates the background button, Show/Hide labels and arrow. isOpen
 * therefore names the state the slide leaves from.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Popup with helpful save info
/// </summary>
public class SavePopup : MonoBehaviour
{
    public Button BgButton;
    public Button ShowHideButton;
    public Button ShowHideArrowButton;
    public float AnimTime;

    public List<Transform> SaveTexts;
    public List<Transform> RestoreTexts;
    public SaveController SaveController;

    public float startPosition;
    public float finalPosition;

    private bool isOpen;
    private bool animate;
    private float currentAnimTime;
    private bool isSave;

    private void Start()
    {
        startPosition = GetComponent<RectTransform>().localPosition.y;
        // Example: at y 0 with a Scroll View 600 high, the panel moves between 0 and -600.
        finalPosition = startPosition - transform.Find("Scroll View").GetComponent<RectTransform>().sizeDelta.y;
        isSave = true;
        isOpen = false;
        animate = false;
        currentAnimTime = 0;

        BgButton.gameObject.SetActive(isOpen);
        ShowHideButton.transform.Find("ShowText").gameObject.SetActive(!isOpen);
        ShowHideButton.transform.Find("HideText").gameObject.SetActive(isOpen);
        ShowHideArrowButton.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, isOpen ? 90 : - 90));

        transform.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
        ChooseApropriateText();
    }

    private void Update()
    {
        if (animate)
        {
            currentAnimTime += Time.deltaTime;
            // Clamped so the last frame lands exactly on AnimTime, which ends the slide below.
            if (currentAnimTime >= AnimTime)
            {
                currentAnimTime = AnimTime;
            }
            // From a closed state the panel goes from start to final. Halfway through AnimTime in
            // the example above it sits at -300.
            GetComponent<RectTransform>().localPosition = GetComponent<RectTransform>().localPosition.GetWithY(Mathf.Lerp(isOpen ? finalPosition : startPosition, isOpen ? startPosition : finalPosition, currentAnimTime / AnimTime));

            if (currentAnimTime == AnimTime)
            {
                animate = false;
                isOpen = !isOpen;
                BgButton.gameObject.SetActive(isOpen);
                ShowHideButton.transform.Find("ShowText").gameObject.SetActive(!isOpen);
                ShowHideButton.transform.Find("HideText").gameObject.SetActive(isOpen);
                ShowHideArrowButton.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, isOpen ? 90 : -90));
                currentAnimTime = 0;
            }
        }
    }

    public void OnShowHideButton()
    {
        ChooseApropriateText();
        // A press during a slide neither restarts nor reverses it.
        if (!animate)
        {
            animate = true;
        }
    }

    public void OnSaveHelp()
    {
        isSave = true;
        ChooseApropriateText();
    }

    public void OnRestoreHelp()
    {
        isSave = false;
        ChooseApropriateText();
    }

    private void ChooseApropriateText()
    {
        for (int i = 0; i < SaveTexts.Count; i++)
        {
            // List index i must match the integer value of SaveTabType. Only the current tab's
            // text in the chosen mode is shown, and all others are hidden.
            SaveTexts[i].gameObject.SetActive((int)SaveController.CurrentTab == i ? isSave : false);
        }
        for (int i = 0; i < RestoreTexts.Count; i++)
        {
            RestoreTexts[i].gameObject.SetActive((int)SaveController.CurrentTab == i ? !isSave : false);
        }

        Canvas.ForceUpdateCanvases();
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetComponent<RectTransform>());

        transform.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
    }
}
