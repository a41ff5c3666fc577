/*
 * Declares the kernel's shared data: enums for message status, socket origin, matchmaking
 * operation and field location, and plain classes that Json.NET turns to and from JSON.
 * AUTORIZATION carries login, password and version and can bring back a MESSAGE and a USER_INFO
 * with the player's Guid; MATCHMAKING names player, origin, operation and deck; DECK holds a hero
 * card and a card list.
 */
using System;
using System.Collections.Generic;

namespace AURORS_kernel
{
    /// <summary>
    /// Json.NET writes enum fields as their numbers by default, so reordering members changes the
    /// JSON.
    /// </summary>
    public enum MESSAGE_TYPE
    {
        OK,
        WARNING
    }

    public enum WEB_SOCKET_WHEREFROM_TYPE
    {
        CLIENT
    }

    public enum MATCHMAKING_OPERATION_TYPE
    {
        START
    }

    public enum ENTITY_ON_FIELD_LOCATION_TYPE
    {
        PORTAL,
        CAMP
    }

    public class MESSAGE
    {
        public MESSAGE_TYPE type;
        public string description;
    }

    public class USER_INFO
    {
        public Guid guid;
    }

    public class AUTORIZATION
    {
        public string login;
        public string password;
        public string version;
        public MESSAGE message;
        public USER_INFO userInfo;
    }

    public class MATCHMAKING
    {
        public Guid userId;
        public WEB_SOCKET_WHEREFROM_TYPE wherefromType;
        public MATCHMAKING_OPERATION_TYPE operationType;
        public Guid deckId;
    }

    public class CARD
    {
        public Guid id;
        public string name;
        public string avatar;
        public int damage;
        public int health;

        public string getAvatar()
        {
            return avatar;
        }
    }

    public class DECK
    {
        public CARD hero;
        public List<CARD> cards;
    }
}
