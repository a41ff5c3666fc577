/*
 * Closes the shared WebSocket through API when this UI element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BeforeGame_CancelButton : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData e)
    {
        API.CloseWebSocket();
    }
}
