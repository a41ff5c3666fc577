/*
 * On click, sends a matchmaking START message over the WebSocket, carrying the current user's id
 * and the deck chosen in the BeforeGame scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using AURORS_kernel;

public class BeforeGame_ChoiseButtonBehavior : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData e)
    {
        MATCHMAKING data = new MATCHMAKING();
        data.userId = ClientMetadata.userInfo.guid;
        data.wherefromType = WEB_SOCKET_WHEREFROM_TYPE.CLIENT;
        data.operationType = MATCHMAKING_OPERATION_TYPE.START;
        data.deckId = ClientMetadata.beforeGame_selectedDeckId;
        API.SendWebSocket(JSON.serialize(data));
    }
}
