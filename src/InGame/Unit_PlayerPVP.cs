/*
 * PVP user unit. Unlike Unit_Player, it sets no start position and no parent, only an optional
 * debug name, and it updates only while enabled.
 */
using System;

namespace InGame
{
    public class Unit_PlayerPVP : AUnitUser
    {
        public Unit_PlayerPVP(CreateData createData, RPG_Player rpgPlayer)
            : base(Type.UserPVP, createData, rpgPlayer)
        {
            if (Entity.EntityNameCheck)
                this.GameObject.name = string.Format("Entity : PVPUnit {0}", createData.UserName);
        }

        public override void UpdateEx(float deltaTime)
        {
            if (false == Enabled)                   return;
            base.UpdateEx(deltaTime);
        }
    }
}
