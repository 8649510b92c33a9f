/*
 * Keeps one effect object at an actor's bind point, recomputing its world position each time
 * Update runs. AbsBattleActor calls Update at creation and from its own Update. Shadow mode pins
 * the height to 0. Destroy only drops references, leaving the object to the caller, and Update or
 * Show throw afterwards.
 */
using UnityEngine;

namespace Battle
{
    class PosBinder
    {
        private GameObject child;
        private BindPoint bp;
        private bool isShadowMode;
        private BindPointType bpt;
        private VOBattleActor vobattleActor;

        public PosBinder(GameObject child, BindPoint bp, BindPointType bpt, bool isShadowMode, VOBattleActor vobattleActor)
        {
            this.child = child;
            this.bp = bp;
            this.bpt = bpt;
            this.isShadowMode = isShadowMode;
            this.vobattleActor = vobattleActor;
        }

        public void Update()
        {
            Vector3 pos = BattleHelper.GetBindPointPos(this.bp, this.bpt);
            // Only y is zeroed; x and z still follow the bind point.
            pos.y = this.isShadowMode ? 0 : pos.y;
            this.child.transform.position = pos;
        }

        public void Show(bool isShow)
        {
            this.child.SetActive(isShow);
        }

        public void Destroy()
        {
            this.vobattleActor = null;
            this.child = null;
            this.bp = null;
        }

    }
}
