/*
 * Mirror of the plants toggle for the undead deck; together the two scripts keep at most one
 * border lit, and the choice button shows only while a deck is selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using AURORS_kernel;

public class BeforeGame_undeadButtonBehavior : MonoBehaviour, IPointerClickHandler
{
    public GameObject undeadBorder;
    public GameObject plantsBorder;
    public GameObject choiseButton;

    public void OnPointerClick(PointerEventData e)
    {
        if (undeadBorder.activeInHierarchy)
        {
            // Deselecting stores ID.dummyGuid as the chosen deck.
            ClientMetadata.beforeGame_selectedDeckId = ID.dummyGuid;
            undeadBorder.SetActive(false);
            choiseButton.SetActive(false);
            return;
        }

        ClientMetadata.beforeGame_selectedDeckId = ClientMetadata.undeadGuid;
        undeadBorder.SetActive(true);
        plantsBorder.SetActive(false);
        choiseButton.SetActive(true);
    }
}
