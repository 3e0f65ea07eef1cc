using UnityEngine;

/// <summary>
/// Any saveable item
/// </summary>
public class SaveableItem : MonoBehaviour
{
    /// <summary>
    /// Reset item value
    /// </summary>
    public virtual void OnReset()
    {
        DeleteValue();
    }

    /// <summary>
    /// Get item key
    /// </summary>
    protected string GetKey()
    {
        // The key is parent name plus own name, so two items with the same names under the
        // same-named parent share one saved value.
        return transform.parent.name + "_" + transform.name;
    }

    /// <summary>
    /// Get saved int value
    /// </summary>
    protected int GetIntValue(int value = 0)
    {
        string key = GetKey();
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        // Reading a missing key also writes the default, so after a reset the key is recreated.
        PlayerPrefs.SetInt(key, value);
        return value;
    }

    /// <summary>
    /// Get saved string value
    /// </summary>
    protected string GetStringValue(string value = "")
    {
        string key = GetKey();
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key);
        }
        PlayerPrefs.SetString(key, value);
        return value;
    }

    /// <summary>
    /// Set int value
    /// </summary>
    protected void SetIntValue(int value)
    {
        PlayerPrefs.SetInt(GetKey(), value);
    }

    /// <summary>
    /// Set string value
    /// </summary>
    protected void SetStringValue(string value)
    {
        PlayerPrefs.SetString(GetKey(), value);
    }

    /// <summary>
    /// Delete item value
    /// </summary>
    protected void DeleteValue()
    {
        PlayerPrefs.DeleteKey(GetKey());
    }
}
