/*
 * Toggles selection of the plants deck: a second click deselects it, and selecting it clears the
 * undead highlight.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using AURORS_kernel;

public class BeforeGame_plantsButtonBehavior : MonoBehaviour, IPointerClickHandler
{
    public GameObject plantsBorder;
    public GameObject undeadBorder;
    public GameObject choiseButton;

    public void OnPointerClick(PointerEventData e)
    {
        // Already selected: reset the stored deck to ID.dummyGuid and hide the choice button so no
        // match can be started.
        if (plantsBorder.activeInHierarchy)
        {
            ClientMetadata.beforeGame_selectedDeckId = ID.dummyGuid;
            plantsBorder.SetActive(false);
            choiseButton.SetActive(false);
            return;
        }

        ClientMetadata.beforeGame_selectedDeckId = ClientMetadata.plantsGuid;
        plantsBorder.SetActive(true);
        undeadBorder.SetActive(false);
        choiseButton.SetActive(true);
    }
}
