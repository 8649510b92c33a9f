/*
 * Player actors override Dispear with a no-op, so they stay in the scene.
 */
using UnityEngine;

namespace Battle
{
    class BattleActorPlayer : AbsBattleActor
    {

        public BattleActorPlayer() : base()
        {

        }

        public override void Dispear()
        {
            //do nothing
        }

    }
}
