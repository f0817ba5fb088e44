/*
 * Left-side user unit of a normal battle. It starts with X and Y at zero and Z at the map's left
 * line centre, is parented under the RPG_Player's transform, and updates only while enabled.
 */
using UnityEngine;
using System;

namespace InGame
{
    public class Unit_Player : AUnitUser
    {
        public Unit_Player(CreateData createData, RPG_Player rpgPlayer)
            : base(Type.UserPlayer, createData, rpgPlayer)
        {
            this.PosX = 0;
            this.PosY = 0;
            this.PosZ = RpgPlayer.BattleInfo.mapSetting.LeftLineCenterY;

            if (Entity.EntityNameCheck)
                this.GameObject.name = string.Format("Entity : PlayerUnit {0}", createData.UserName);

            this.SetTransformParent(rpgPlayer.transform);
        }

        public override void UpdateEx(float deltaTime)
        {
            if (false == Enabled)                   return;
            base.UpdateEx(deltaTime);
        }
    }
}
