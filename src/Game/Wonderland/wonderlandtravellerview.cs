/*
 * A traveller view that changes only what happens when a tween finishes. If the die clip was
 * playing, it opens the lose panel and skips the base completion handling; otherwise the base
 * handler runs.
 */
using UnityEngine;

using Game.Graph;
using DG.Tweening;

namespace Game.Wonderland
{
    public class WonderlandTravellerView : TravellerView
    {
        #region ++++++++++构造 & 析构函数++++++++++

        #region 构造

        public WonderlandTravellerView(ITraveller p_traveller)
            : base(p_traveller)
        {
            // ↓↓↓ 由于 base(p_traveller) 已经开始加载，对下面的内部变量赋值无用了；统一在 LoadTravelModel_Callback 中对需要初始化的值进行初始化。

        }

        #endregion

        #endregion

        #region ++++++++++virtual & override++++++++++

        protected override void DOTweenComplete()
        {
            if (CurPlayingAnimName == ANIM_NAME__DIE)
            {
                // 死亡时弹出失败框。
                GlobalFunction.OpenPanel("ui_wonderland_lose");
                return;
            }

            base.DOTweenComplete();
        }

        #endregion
    }
}
