/*
 * Base class for per-player battle subsystems. The constructor stores the owning RPG_Player, and
 * Release clears it. Enabled reads and writes the _Enabled field.
 */
using UnityEngine;
using ExcelData;
using Utility;
using InGame;

namespace InGame
{
    public abstract class RPGController : IUpdateObject
	{
        public RPG_Player RPGPlayer;
        public RPGController(RPG_Player player)
        {
            RPGPlayer = player;
        }
        public virtual void Release()
        {
            // After Release, subclasses that touch RPGPlayer get null.
            RPGPlayer = null;
        }
        public override bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
    }
}
