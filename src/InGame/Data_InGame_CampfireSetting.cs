/*
 * Serializable campfire scene settings: a resource path, a camera position, and integer IDs for
 * BGM and hero effects.
 */
using UnityEngine;
using System;

namespace InGame
{
    [Serializable]
    public class Data_InGame_CampfireSetting
    {
        public string Res;
        public int BGM;

        public Vector3 CameraPos;

        public int HeroGhostEffect;
        public int HeroHealEffect;
        public int HeroChangeEffect;
        public int HeroReincarnationEffect;
    }
}
