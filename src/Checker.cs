/*
 * A button that steps through states 0 to MaxType - 1 on each click, stores the state through
 * SaveableItem, and shows the child object that matches it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Checker script
/// </summary>
public class Checker : SaveableItem
{
    public int DefaultType;
    public int MaxType = 4;

    private int currentType;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            UpdateCheckButton();
        });

        currentType = GetIntValue(DefaultType);
        UpdateLayout();
    }

    public void UpdateCheckButton()
    {
        // Wraps to 0 after the last state, so with MaxType 4 the order is 0, 1, 2, 3, 0.
        currentType = (currentType == MaxType - 1) ? 0 : currentType + 1;
        SetIntValue(currentType);
        UpdateLayout();
    }

    public override void OnReset()
    {
        base.OnReset();
        currentType = GetIntValue(DefaultType);
        UpdateLayout();
    }

    /// <summary>
    /// State 1 shows the Image child, 2 the FText child and 3 the RRText child, while 0 hides them
    /// all. Only Image must exist.
    /// </summary>
    private void UpdateLayout()
    {
        GameObject image = transform.Find("Image").gameObject;
        image.SetActive(currentType == 1);
        if (transform.Find("FText") != null)
        {
            GameObject fText = transform.Find("FText").gameObject;
            fText.SetActive(currentType == 2);
        }
        if (transform.Find("RRText") != null)
        {
            GameObject rrText = transform.Find("RRText").gameObject;
            rrText.SetActive(currentType == 3);
        }
    }
}
