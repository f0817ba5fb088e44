/*
 * Represents the user's own battle unit, built from a CreateData record (team, name, level, serial
 * and tactic list) and an RPG_Player reference. The constructor creates an effect controller and
 * registers projectile, skill and state controllers in the base controller list, so later base
 * calls reach all three. Health queries return fixed values and IsAlive is always true, while the
 * ally and enemy sides come from CreateData. State events are passed straight to the state
 * controller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ExcelData;
using NetCommon;

namespace InGame
{
    public class AUnitUser : AUnit
    {
        #region Data Class
        /// <summary>
        /// Input record for the constructor. SkillData is the tactic list that UserSkillController
        /// reads when it builds skills and edits when skills are changed or levelled.
        /// </summary>
        public class CreateData
        {
            public TeamType TeamType;
            public string UserName;
            public int Lv = 0;
            public long SN = 0L;
            public List<TacticInfo> SkillData = new List<TacticInfo>();
        }
        #endregion

        #region Member Value
        private StatArray _Stat = new StatArray();
        #endregion

        #region Methods
        /// <summary>
        /// rpgPlayer and Data are stored before the controllers are created. The EffectController
        /// receives this.RpgPlayer. Controllers are registered in the order projectile, skill,
        /// state.
        /// </summary>
        public AUnitUser(Type t, CreateData createData, RPG_Player rpgPlayer) : base(t)
        {
            _rpgPlayer = rpgPlayer;
            Data = createData;
            this.Effect = new EffectController(this.RpgPlayer, this);
            this.EnableLog = true;

            this._controllers.Add(Projectile = new ProjectileController(this));
            this._controllers.Add(Skill = new UserSkillController(this));
            this._controllers.Add(State = new UserStateController(this));
        }
        #endregion

        #region Properties
        public CreateData Data
        {
            get;
            protected set;
        }

        public override string ID
        {
            get
            {
                return Data.UserName;
            }
        }

        /// <summary>
        /// The user unit has no health pool: reads return 0 and writes are ignored.
        /// </summary>
        public override float HP
        {
            get
            {
                return 0f;
            }
            protected set
            {
            }
        }

        public override float HPMax
        {
            get
            {
                return 0f;
            }
        }

        public override float HPRate
        {
            get
            {
                return 0f; 
            }
        }

        public override bool IsAlive
        {
            get
            {
                return true;
            }
        }

        public override StatArray Stat
        {
            get
            {
                return _Stat;
            }
        }

        public override TeamType AllyTeam
        {
            get
            {
                return this.Data.TeamType;
            }
        }

        public override TeamType EnemyTeam
        {
            get
            {
                // Any team other than Left maps to Left, so only a Left user faces Right.
                return (this.Data.TeamType == TeamType.Left) ? TeamType.Right : TeamType.Left;
            }
        }

        public override TeamType TargetEnemyTeam
        {
            get
            {
                return this.EnemyTeam;
            }
        }

        public ProjectileController Projectile
        {
            get;
            private set;
        }

        public EffectController Effect
        {
            get;
            private set;
        }

        public UserSkillController Skill
        {
            get;
            private set;
        }

        public UserStateController State
        {
            get;
            private set;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The delay is passed to the state controller unchanged.
        /// </summary>
        public override void SendStateEvent(CharacterEventType e, object arg, float delay)
        {
            this.State.Input(e, arg, delay);
        }

        public void ChangeRpg(RPG_Player rpg)
        {
            _rpgPlayer = rpg;
        }
        #endregion

        /// <summary>
        /// Base release runs first, then the controllers are destroyed.
        /// </summary>
        public override void Release()
        {
            this.ReleaseBase();
            this.DestroyController();
        }    
    }
}
