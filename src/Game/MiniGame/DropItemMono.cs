/*
 * Attached at runtime to a falling item's collider object, this reports events into the item's
 * PlayMaker FSM. Each frame it sets IsReachFloor once the object is at or below the player's floor
 * height. It sets IsReachPlayer when a collider with a PlayerMono on itself or a parent enters its
 * trigger. DropItemFSM must be assigned before the first Update, and the generator does this right
 * after AddComponent. Start gives the item a new id and names both the object and its parent after
 * it.
 */
using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace Game.MiniGame
{
    /// <summary>
    /// 掉落物体Mono
    /// </summary>
    public class DropItemMono : MonoBehaviour ,IDisposable
    {
        /// <summary>
        /// 掉落物体FSM
        /// </summary>
        protected PlayMakerFSM m_drop_item_fsm;

        /// <summary>
        /// Inner ID
        /// </summary>
        public int m_drop_item_inner_id = -1;

        #region IDisposable
        public void Dispose()
        {
        }
        #endregion

        #region MonoBehaviour

        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Start()
        {
            this.m_drop_item_inner_id = IdHelper.NewId("MiniGame.DropItem");
            this.gameObject.name = this.GetDescription();
            // This needs a parent transform. The parent gets the same description plus "
            // PlayMaker", for example "DropItem: 5 PlayMaker".
            this.gameObject.transform.parent.name = this.GetDescription() + " PlayMaker";
        }

        /// <summary>
        /// Update
        /// </summary>
        void Update()
        {
            CheckOnFloor();
        }

        private void OnTriggerEnter(Collider other)
        {
            // The player component may be on a parent of the hit collider, so the search walks up
            // the hierarchy; colliders without one are ignored.
            PlayerMono other_mono = GameObjectHelper.GetComponentInParents<PlayerMono>(other.gameObject);
            if (other_mono == null)
            {
                return;
            }
            FsmBool dropitem_is_hitted_bullet = DropItemFSM.FsmVariables.GetFsmBool("IsReachPlayer");
            dropitem_is_hitted_bullet.Value = true;
        }

        #endregion

        #region Properities

        /// <summary>
        /// 掉落物体FSM
        /// </summary>
        public PlayMakerFSM DropItemFSM
        {
            get
            {
                return m_drop_item_fsm;
            }
            set
            {
                m_drop_item_fsm = value;
            }
        }

        /// <summary>
        /// Inner id
        /// </summary>
        public int DropItemInnerId
        {
            get
            {
                return m_drop_item_inner_id;
            }
        }

        /// <summary>
        /// 检查地板
        /// </summary>
        protected void CheckOnFloor()
        {
            float go_y = this.gameObject.transform.position.y;
            // Once the object is below the floor, the bool is set to true again every frame.
            if (go_y <= MiniGameManager.GetInstance.MiniGameView.PlayerMono.m_floor_y)
            {
                FsmBool dropitem_is_reached_floor = DropItemFSM.FsmVariables.GetFsmBool("IsReachFloor");
                dropitem_is_reached_floor.Value = true;
            }
        }

        protected string GetDescription()
        {
            return "DropItem: " + DropItemInnerId;
        }


        #endregion
    }
}
