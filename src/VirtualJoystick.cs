/*
 * Turns pointer presses and drags on a background image into a direction vector in the x-z plane,
 * capped at length 1, and moves the knob image to match. Releasing the pointer recenters the knob
 * and zeroes the reported input.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler 
{
    public RawImage bgImg;
    public RawImage joyStick; 

	Vector3 inputVector;
    Vector3 inputJoystick;

	public virtual void OnPointerDown(PointerEventData eventData) 
	{
		OnDrag(eventData);
	}
	public virtual void OnPointerUp(PointerEventData eventData) 
	{
		ResetAll(); 
	}
	public virtual void OnDrag(PointerEventData eventData)
	{
		Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform,
		eventData.position, eventData.pressEventCamera, out pos)) 
		{
			// Divides by the background size and later doubles, so with a centered pivot the edges
			// map to ±1; a point 50 units right on a 200-wide image gives x 0.5.
			pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
			pos.y = (pos.y/bgImg.rectTransform.sizeDelta.y); 
			
			inputVector = new Vector3(pos.x * 2 , 0, pos.y * 2);
			inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;
			inputJoystick = inputVector;  

            joyStick.rectTransform.anchoredPosition = new Vector2(
                    (inputVector.x) * (bgImg.rectTransform.sizeDelta.x / 3),
                    (inputVector.z) * (bgImg.rectTransform.sizeDelta.y / 3));
		}
	} 
	void ResetAll()
	{
		joyStick.rectTransform.anchoredPosition = Vector2.zero; 
		inputJoystick = Vector3.zero;  
	} 
	//Returns the value of Horizontal and Vertical Axis
	public Vector3 GetInputJoyStick()
	{ 
		return inputJoystick; 
	}
}
