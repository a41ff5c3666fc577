/*
 * Keeps client-wide state in static fields: registration result, signed-in user, chosen deck, the
 * two fixed deck Guids, which end-of-match window to show, and the decks by Guid.
 */
using System;
using System.Collections.Generic;
using AURORS_kernel;

public enum MatchEndType
{
    victory,
    defeat
}

public static class ClientMetadata
{
    public static bool isRegistrationSuccessful;
    public static USER_INFO userInfo;
    /// <summary>
    /// Stays at the placeholder while no deck is chosen; the tests compare against it after a
    /// deselect.
    /// </summary>
    public static Guid beforeGame_selectedDeckId = ID.dummyGuid;
    public static readonly Guid plantsGuid = new Guid("5b1c2a3e-0d4f-4c6a-9e21-7a8b3c4d5e6f");
    public static readonly Guid undeadGuid = new Guid("9e8d7c6b-5a4f-4e3d-8c2b-1a0f9e8d7c6b");
    public static MatchEndType matchEndWindow;
    public static Dictionary<Guid, DECK> decks = new Dictionary<Guid, DECK>();

    public static CARD getHeroByDeckId(Guid deckId)
    {
        // An id not in decks throws KeyNotFoundException.
        return decks[deckId].hero;
    }
}
