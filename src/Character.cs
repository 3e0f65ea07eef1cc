/*
 * Fills a dropdown with the character names from BalanceController and keeps the chosen index in
 * PlayerPrefs through SaveableItem. Awake selects the stored index, or 0 when none is stored,
 * before attaching the change listener. OnReset deletes the key and selects 0 again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Character dropdown script
/// </summary>
public class Character : SaveableItem
{
    public List<Character> OtherInGroup;

    private void Awake()
    {
        Dropdown dropdown = GetComponent<Dropdown>();

        dropdown.options.Clear();

        for (int i = 0; i < BalanceController.Instance.Characters.Length; i++)
        {
            dropdown.options.Add(new Dropdown.OptionData(BalanceController.Instance.Characters[i]));
        }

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
