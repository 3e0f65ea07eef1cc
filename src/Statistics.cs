/*
 * A stat counter kept between 0 and MaxStat by plus and minus buttons. It is saved through
 * SaveableItem on each press and reloaded at Start and after a reset.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Character stat class
/// </summary>
public class Statistics : SaveableItem
{
    public StatisticsType Type;
    public Button PlusButton;
    public Button MinusButton;
    public Text Text;
    [HideInInspector]
    public int StatisticsValue;

    private int MaxValue;

    private void Start()
    {
        MaxValue = BalanceController.Instance.MaxStat;

        PlusButton.onClick.AddListener(() =>
        {
            OnPlus();
        });
        MinusButton.onClick.AddListener(() =>
        {
            OnMinus();
        });

        StatisticsValue = GetIntValue();
        SetText();
    }

    public override void OnReset()
    {
        base.OnReset();
        StatisticsValue = GetIntValue();
        SetText();
    }

    public void OnPlus()
    {
        // Clamps at the MaxStat read in Start. Pressing plus at the maximum still saves the same
        // value.
        StatisticsValue = Mathf.Min(StatisticsValue + 1, MaxValue);
        SetIntValue(StatisticsValue);
        SetText();
    }

    public void OnMinus()
    {
        StatisticsValue = Mathf.Max(StatisticsValue - 1, 0);
        SetIntValue(StatisticsValue);
        SetText();
    }

    public void SetText()
    {
        // Nonzero values are wrapped in bold rich-text tags, so 3 becomes <b>3</b>. A value of 0
        // is shown plain at half opacity.
        Text.text = (StatisticsValue == 0 ? string.Empty : "<b>") + StatisticsValue + (StatisticsValue == 0 ? string.Empty : "</b>");

        Text.color = Text.color.GetWithAlpha(StatisticsValue == 0 ? 0.5f : 1);
    }
}
