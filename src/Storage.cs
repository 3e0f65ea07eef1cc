/*
 * A storage counter kept between 0 and MaxStorage by plus and minus buttons. Every press saves
 * through SaveableItem and relabels the text as the uppercased Type name, a space and the value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Storage script
/// </summary>
public class Storage : SaveableItem
{
    public StorageType Type;
    public Button PlusButton;
    public Button MinusButton;
    public Text Text;
    [HideInInspector]
    public int StorageValue;

    private int MaxValue;

    private void Start()
    {
        // The cap is read once here, so later changes in BalanceController do not reach it.
        MaxValue = BalanceController.Instance.MaxStorage;

        PlusButton.onClick.AddListener(() =>
        {
            OnPlus();
        });
        MinusButton.onClick.AddListener(() =>
        {
            OnMinus();
        });

        StorageValue = GetIntValue();
        Text.text = Type.ToString().ToUpper() + " " + StorageValue;
    }

    public override void OnReset()
    {
        base.OnReset();
        // After base.OnReset deletes the key, GetIntValue stores 0 again and the label shows it.
        StorageValue = GetIntValue();
        Text.text = Type.ToString().ToUpper() + " " + StorageValue;
    }

    public void OnPlus()
    {
        StorageValue = Mathf.Min(StorageValue + 1, MaxValue);
        SetIntValue(StorageValue);
        Text.text = Type.ToString().ToUpper() + " " + StorageValue;
    }

    public void OnMinus()
    {
        StorageValue = Mathf.Max(StorageValue - 1, 0);
        SetIntValue(StorageValue);
        Text.text = Type.ToString().ToUpper() + " " + StorageValue;
    }
}
