/*
 * Shows at most one enlarged card under the root object; a new one is created only after
 * destroyMoreInfoCard clears the current one.
 */
using AURORS_kernel;
using System.Collections.Generic;
using System;
using UnityEngine;

internal class MoreInfoCard : MonoBehaviour
{
    private GameObject root;
    private GameObject largeCard;

    public MoreInfoCard(Dictionary<string, GameObject> prefabs)
    {
        root = prefabs.ContainsKey("root") ? prefabs["root"] : null;
        largeCard = null;
    }

    public void createMoreInfoCard(Guid deckId, Guid cardId, CardFactory_Substitute substitute)
    {
        // While a card is shown, further requests are ignored.
        if (largeCard != null) {
            return;
        }

        CardFactory cardFactory = new CardFactory(CardSize.large);
        this.largeCard = cardFactory.getCardByCardInfo(deckId, cardId, "moreInfoCard", substitute);
        this.largeCard.transform.parent = this.root.transform;
        reviewPositionLargeCard();
    }

    public void destroyMoreInfoCard()
    {
        if (largeCard == null)
        {
            return;
        }

        MonoBehaviour.Destroy(this.largeCard);
        // Clearing the reference lets the next createMoreInfoCard call build a new card.
        largeCard = null;
    }

    private void reviewPositionLargeCard()
    {
        // Places the card 250 units left of the root.
        this.largeCard.transform.localPosition = new Vector3(-250, 0, 0);
    }
}
