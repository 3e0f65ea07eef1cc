/*
 * Marks a save screen tab with its type and its left and right arrows.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Save tab
/// </summary>
public class SaveTab : MonoBehaviour
{
    public SaveTabType Type;
    public Button LeftArrow;
    public Button RightArrow;

    private void Start ()
    {

	}
}
