/*
 * Serializable ship settings: a resource path and a position offset.
 */
using UnityEngine;
using System;

namespace InGame
{
    [Serializable]
    public class Data_InGame_ShipSetting
    {
        public string Res;
        public Vector3 PosOffset;
    }
}
