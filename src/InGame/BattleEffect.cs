/*
 * Forwards hero-specific visual updates on level-up and on HP heal to the hero unit found by ID in
 * the player's unit manager.
 */
using UnityEngine;
using InGame;

namespace InGame
{
    public class BattleEffect : RPGController, IInitialize, IRelease
    {
        public BattleEffect(RPG_Player player): base(player)
        {
        }

        public void Init()
        {
        }

        public override void Release()
        {
            base.Release();
        }

        public override void UpdateEx(float deltaTime)
        {
            if (!Enabled) { return; }
        }

        public void HeroLevelUp(int heroID)
        {
            // Nothing happens when no unit has the given ID.
            var unit = RPGPlayer.UnitManager.GetUnitByID(heroID);
            if (unit != null)
            {
                var hero = unit as Unit_Hero;
                hero.UpdateHeroEquipEffect();
            }
        }

        public void HeroHpHeal(int heroID)
        {
            var unit = RPGPlayer.UnitManager.GetUnitByID(heroID);
            if (unit != null)
            {
                var hero = unit as Unit_Hero;
                hero.OnHpHeal();
            }
        }
    }
}
