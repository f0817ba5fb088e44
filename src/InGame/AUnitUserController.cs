/*
 * Base for controllers owned by an AUnitUser; it keeps a typed reference to the same unit that is
 * handed to the base controller.
 */
using UnityEngine;
using System;

namespace InGame
{
    [Serializable]
    public abstract class AUnitUserController : AUnitController
    {
        private AUnitUser _unit;

        public AUnitUserController(AUnitUser unit)
            : base(unit)
        {
            _unit = unit;
        }

        public AUnitUser Unit
        {
            get
            {
                return _unit;
            }
        }
    }
}
