/*
 * Fills a dropdown with the location names from BalanceController and stores the chosen index
 * through SaveableItem, under a key made from the parent and object names.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Location dropdown script
/// </summary>
public class Location : SaveableItem
{
    private void Awake()
    {
        Dropdown dropdown = GetComponent<Dropdown>();

        dropdown.options.Clear();

        for (int i = 0; i < BalanceController.Instance.Locations.Length; i++)
        {
            dropdown.options.Add(new Dropdown.OptionData(BalanceController.Instance.Locations[i]));
        }

        // This is set before the listener is added, so loading the stored index does not write it
        // back.
        dropdown.value = GetIntValue();
        dropdown.RefreshShownValue();

        dropdown.onValueChanged.AddListener(delegate
        {
            OnValueChanged(dropdown.value);
        });
    }

    public void OnValueChanged(int value)
    {
        SetIntValue(value);
    }

    public override void OnReset()
    {
        base.OnReset();
        GetComponent<Dropdown>().value = GetIntValue();
    }
}
