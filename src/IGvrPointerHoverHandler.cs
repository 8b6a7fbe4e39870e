/*
 * Event-system handler interface that receives pointer hover events with their pointer data.
 */
using UnityEngine.EventSystems;

public interface IGvrPointerHoverHandler : IEventSystemHandler
{
	void OnGvrPointerHover(PointerEventData eventData);
}
