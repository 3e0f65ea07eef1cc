/*
 * Shows stored text in an InputField and saves it through SaveableItem only when editing ends. A
 * reset deletes the key, stores an empty string again and empties the field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// notes script
/// </summary>
public class Notes : SaveableItem
{
    private void Awake()
    {
        InputField inputField = GetComponent<InputField>();
        inputField.text = GetStringValue(string.Empty);
        inputField.onEndEdit.AddListener(delegate
        {
            OnEndEdit(inputField.text);
        });
    }

    public void OnEndEdit(string value)
    {
        SetStringValue(value);
    }

    public override void OnReset()
    {
        base.OnReset();
        GetComponent<InputField>().text = GetStringValue(string.Empty);
    }
}
