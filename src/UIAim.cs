/*
 * Press-and-hold area: touch look input on the scene's MouseLooking is enabled while pressed and
 * disabled on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIAim : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
  
    private MouseLooking looking;

    private void Start()
    {
      looking = FindObjectOfType<MouseLooking>();

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        looking.canTouch = true;
    }

    public void OnPointerUp(PointerEventData eventData)
	{
        looking.canTouch = false;
	}
}
