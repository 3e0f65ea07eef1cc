using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pick script by 4 digit code controller
/// </summary>
public class PickScriptController : MonoBehaviour
{
    public Text Text;

    private string currentNumber;

    private void Start()
    {
        currentNumber = string.Empty;
    }

    private void Update()
    {
        Text.text = currentNumber;
    }

    /// <summary>
    /// Add a number to current code
    /// </summary>
    public void AddNumber(string number)
    {
        // At most four digits; further presses are ignored.
        if (currentNumber.Length < 4)
        {
            currentNumber += number;
        }
    }

    /// <summary>
    /// Remove all numbers
    /// </summary>
    public void Backspace()
    {
        // Clears the whole code, not one digit.
        if (currentNumber.Length > 0)
        {
            currentNumber = string.Empty;
        }
    }

    /// <summary>
    /// Skip page and open a needed one
    /// </summary>
    public void TryToOpenScript()
    {
        // The raw string is passed, so an empty or partial code reaches the script lookup as is.
        ScriptsController.Instance.OpenScriptPage(currentNumber);
    }
}
