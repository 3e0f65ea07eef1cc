/*
 * Colours a button's child Image while it is held and forwards each press to
 * LockpickingGame.OnButtonPressed on pointer down, not on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class GameButton : MonoBehaviour , IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler {

	public Color PressedColor;
	public LockpickingGame Game;

	private Image image;
	private Color baseColor;
	private Button btn;

	private bool wasPressed;

	private void Start(){
		image = transform.Find("Image").GetComponent<Image>();
		baseColor = image.color;
	}

	/// <summary>
	/// Leaving resets the colour but not wasPressed, so dragging back in while still held shows the
	/// pressed colour again.
	/// </summary>
	public void OnPointerEnter(PointerEventData eventData) {
		if(wasPressed){
			image.color = PressedColor;
		}
    }

	public void OnPointerDown(PointerEventData eventData) {
		image.color = PressedColor;
		wasPressed = true;
		Game.OnButtonPressed();
    }

	public void OnPointerUp(PointerEventData eventData) {
		image.color = baseColor;
		wasPressed = false;
    }
    
	public void OnPointerExit(PointerEventData eventData) {
		image.color = baseColor;
    }

}
