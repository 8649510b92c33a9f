// Part of the PlayMaker stand-in: PlayMaker's Wait action (finishes after a time of game time).
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public class Wait : FsmStateAction
    {
        public FsmFloat time;

        private float m_timer;

        public override void OnEnter()
        {
            m_timer = 0f;
            if (time.Value <= 0f)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            m_timer += Time.deltaTime;
            if (m_timer >= time.Value)
            {
                Finish();
            }
        }
    }
}
