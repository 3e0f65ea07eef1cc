using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Change button's text color script
/// </summary>
[RequireComponent(typeof(Button))]
public class ChangeTextButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public Color PressedColor;

    private Text txt;
    private Color baseColor;
    private Button btn;
    private bool wasPressed;

    private void Start()
    {
        // Get button text
        txt = GetComponentInChildren<Text>();
        if (txt == null)
        {
            txt = GetComponent<Text>();
        }
        // The colour read here is what pointer up and exit restore, so it must be taken before any
        // press tints the text.
        baseColor = txt.color;
    }

    /// <summary>
    /// Pointer enter event
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Re-entering while still held restores the pressed colour; wasPressed is cleared only on
        // pointer up, so leaving does not end the press.
        if (wasPressed)
        {
            txt.color = PressedColor;
        }
    }

    /// <summary>
    /// Pointer down event
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        txt.color = PressedColor;
        wasPressed = true;
    }

    /// <summary>
    /// PointerUp event
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        txt.color = baseColor;
        wasPressed = false;
    }

    /// <summary>
    /// PointerExit event
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        txt.color = baseColor;
    }
}
