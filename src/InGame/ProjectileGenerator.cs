/*
 * Runs the controller's shot coroutines on its own CoroutineRunner, advanced only through
 * UpdateEx, so disabling it freezes every pending shot sequence.
 */
using UnityEngine;
using System.Collections;

namespace InGame
{
    public class ProjectileGenerator : IUpdateObject, IInitialize, IRelease
    {
        CoroutineRunner _customCoroutine = new CoroutineRunner();

        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled) return;

            _customCoroutine.UnityUpdate(CoroutineRunner.UnityUpdateType.Update, timeDelta);
        }

        public void Add(IEnumerator en)
        {
            _customCoroutine.Add(en);
        }
        public void Init()
        {
        }
        public void Release()
        {
            // Drops every pending coroutine.
            _customCoroutine.RemoveAll();
        }

    }
}
