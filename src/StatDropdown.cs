/*
 * Fills a dropdown with the numbers 0 through MaxStat inclusive, so MaxStat 5 gives six options.
 * Nothing is selected or saved here.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Character stat dropdown class
/// </summary>
public class StatDropdown : MonoBehaviour
{
    private void Awake()
    {
        Dropdown dropdown = GetComponent<Dropdown>();

        dropdown.options.Clear();

        for (int i = 0; i <= BalanceController.Instance.MaxStat; i++)
        {
            dropdown.options.Add(new Dropdown.OptionData("" + i));
        }

        dropdown.RefreshShownValue();
    }
}
