/*
 * Value-type record of one minion on the field: its avatar, location, active flag, damage, health
 * and behaviour type.
 */
using System;

using AURORS_kernel;

namespace Assets.Scenes.Game.GameManager_.VIEW.field.MinionsOnField
{
    public struct MinionOnFieldStruct
    {
        public string avatarName;
        public ENTITY_ON_FIELD_LOCATION_TYPE location;
        public int locationIndex;

        public bool isActive;

        public int damage;

        public int health;
        /// <summary>
        /// Holds a Type rather than an instance of the behaviour.
        /// </summary>
        public Type scriptBEHAVIOR;
    }
}
