/*
 * Sets up client state in two stages: during sign-in it calls API.createObj, afterwards it fills
 * ClientMetadata.decks with two fixed decks under plantsGuid and undeadGuid. A second call
 * replaces both decks with new objects whose card ids are the same, because ids come only from the
 * card numbers.
 */
using System;
using System.Collections.Generic;
using AURORS_kernel;

public static class InitializerStatics
{
    public static void initializeDuringAuthorization()
    {
        API.createObj();
    }

    public static void initializeAfterAuthorization()
    {
        ClientMetadata.decks[ClientMetadata.plantsGuid] = new DECK
        {
            hero = createCard(1, "Old Oak", "old_oak", 0, 30),
            cards = new List<CARD>
            {
                createCard(2, "Thorn Bush", "thorn_bush", 1, 3),
                createCard(3, "Sun Flower", "sun_flower", 0, 2),
                createCard(4, "Walnut Wall", "walnut_wall", 0, 6)
            }
        };
        ClientMetadata.decks[ClientMetadata.undeadGuid] = new DECK
        {
            hero = createCard(5, "Bone Lord", "bone_lord", 0, 30),
            cards = new List<CARD>
            {
                createCard(6, "Skeleton", "skeleton", 2, 2),
                createCard(7, "Ghoul", "ghoul", 3, 4)
            }
        };
    }

    /// <summary>
    /// The number alone sets the id, so 2 gives 00000002-0000-0000-0000-000000000000 on every call;
    /// distinct numbers keep ids distinct.
    /// </summary>
    private static CARD createCard(int number, string name, string avatar, int damage, int health)
    {
        return new CARD
        {
            id = new Guid(number, 0, 0, new byte[8]),
            name = name,
            avatar = avatar,
            damage = damage,
            health = health
        };
    }
}
