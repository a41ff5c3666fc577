/*
 * Builds a card's object from the deck data in ClientMetadata: finds the card by id, takes damage
 * and health from the substitute when one is given, and sets an avatar sprite and a text. A large
 * card shows "Thorn Bush 1/3", a small one only "1/3".
 */
using System;
using AURORS_kernel;
using UnityEngine;
using UnityEngine.UI;

internal enum CardSize
{
    small,
    large
}

internal class CardFactory_Substitute
{
    public int damage;
    public int health;
}

internal class CardFactory
{
    private CardSize size;

    public CardFactory(CardSize size)
    {
        this.size = size;
    }

    public GameObject getCardByCardInfo(Guid deckId, Guid cardId, string name, CardFactory_Substitute substitute)
    {
        // An unknown deck throws KeyNotFoundException; an unknown card makes Find return null, and
        // reading its damage then throws.
        CARD card = ClientMetadata.decks[deckId].cards.Find(item => item.id == cardId);
        int damage = substitute == null ? card.damage : substitute.damage;
        int health = substitute == null ? card.health : substitute.health;
        string values = String.Format("{0}/{1}", damage, health);

        GameObject cardObj = new GameObject(name);
        cardObj.AddComponent<Image>().sprite = Resources.Load<Sprite>(String.Format("Images/CardAvatars/{0}", card.getAvatar()));
        cardObj.AddComponent<Text>().text = size == CardSize.large ? String.Format("{0} {1}", card.name, values) : values;
        return cardObj;
    }
}
