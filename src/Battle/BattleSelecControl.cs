/*
 * Turns pointer input into target picking on 3D battle actors. Begin hooks Update into the
 * battle's per-frame updater, and End removes it. While hooked, a press that lands on no UI
 * graphic starts tracking, and dragging casts a physics ray from the main camera each time the
 * pointer moves. Actors carrying detectTag raise targetSelectEvent as the pointer passes over
 * them. Releasing over a tracked actor, again away from UI, raises targetSelectedEvent. A
 * battle_block_click notification can suspend all of this and cancels any press in progress.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Battle
{
    // 界面点选目标
    class BattleSelecControl : Singleton<BattleSelecControl>
    {
        public delegate void OnTargetSelectHint(GameObject gameObject);
        public event OnTargetSelectHint targetSelectEvent;
        public event OnTargetSelectHint targetSelectedEvent;
        /// <summary>
        /// Set by a press that starts away from UI; only while it is true are rays cast and can a
        /// release select.
        /// </summary>
        bool isTouchDown;

        // 只有这个Tag的物体，会被选中
        string detectTag;
        /// <summary>
        /// The transform with the matching tag that is currently under the pointer; null when the
        /// pointer is over nothing selectable.
        /// </summary>
        Transform lastDetectTrans;
        /// <summary>
        /// The last pointer position that was raycast, so an unmoved pointer skips the ray; null
        /// means no ray has been cast for this press yet.
        /// </summary>
        Vector3? lastDetectPos;

        private GraphicRaycaster graphicRaycaster;
        private GraphicRaycaster extraGraphicRaycaster;
        public GraphicRaycaster extraGraphicRaycaster1; // 额外带的射线攻击。。

        private bool isBlock;

        public void Init()
        {
            // This is registered separately from Begin, so the blocked flag is tracked even
            // between End and the next Begin.
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_block_click, OnBlockClick);
        }

        public void Begin(GraphicRaycaster graphicRaycaster, string detectTag = "")
        {
            this.graphicRaycaster = graphicRaycaster;
            this.detectTag = detectTag;
            BattleManager.instance.DummyMono.Updater += Update;
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_select_set_graphicraycaster, SetExtraRaycaster);
        }

        public void End()
        {
            this.extraGraphicRaycaster = null;
            BattleManager.instance.DummyMono.Updater -= Update;
            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.battle_select_set_graphicraycaster, SetExtraRaycaster);
        }
        private void OnBlockClick(INotification noti) {
            // Body must be a boxed bool, or the cast throws.
            this.isBlock = (bool)noti.Body;

            // Entering the blocked state drops the current press, so lifting the finger later
            // cannot complete a selection.
            if (this.isBlock) {
                this.isTouchDown = false;
                this.lastDetectTrans = null;
                this.lastDetectPos = null;
            }
        }
        private void SetExtraRaycaster(INotification noti) {
            this.extraGraphicRaycaster = (GraphicRaycaster)noti.Body;
        }

        // 点击到UI了
        bool CheckUIClick()
        {
            // Despite its name, true means the pointer is over none of the checked UI graphics,
            // which is what lets a press reach the scene. A destroyed main raycaster gives false,
            // so input is ignored.
            if (!this.graphicRaycaster.IsDestroyed())
            {
                var pointerEventData = new PointerEventData(EventSystem.current);
                pointerEventData.pressPosition = pointerEventData.position = GetCurrentTouchPos();
                var raySatisfyList = new List<RaycastResult>();
                this.graphicRaycaster.Raycast(pointerEventData, raySatisfyList);
                if (raySatisfyList.Count <= 0)
                {
                    raySatisfyList.Clear();
                    // When the extra raycaster is set, its answer is final and
                    // extraGraphicRaycaster1 is not consulted.
                    if (this.extraGraphicRaycaster != null && !this.extraGraphicRaycaster.IsDestroyed())
                    {
                        this.extraGraphicRaycaster.Raycast(pointerEventData, raySatisfyList);
                        return raySatisfyList.Count <= 0;
                    }
                    else
                    {
                        raySatisfyList.Clear();
                    }

                    if (this.extraGraphicRaycaster1 != null && !this.extraGraphicRaycaster1.IsDestroyed())
                    {
                        this.extraGraphicRaycaster1.Raycast(pointerEventData, raySatisfyList);
                        return raySatisfyList.Count <= 0;
                    }
                    return true;
                }
            }
            return false;
        }

        Vector2 GetCurrentTouchPos()
        {
            if (Input.touchCount == 1)
            {
                Touch myTouch = Input.GetTouch(0);
                // A single touch outside its Began phase falls through to the mouse position
                // below.
                if (myTouch.phase == TouchPhase.Began)
                {
                    return myTouch.position;
                }
            }
            else
            {
                return Input.mousePosition;
            }
            return Input.mousePosition;
        }
        
        public void Update()
        {
            if (isBlock) {
                return;
            }
            if (IsTouchDown() && CheckUIClick())
            {
                Debug.Log("IsTouchDown");
                isTouchDown = true;
            }
            if (IsTouchUp())
            {
                Debug.Log("IsTouchUp");

                // A selection needs all three conditions: the press began away from UI, an actor
                // is still highlighted, and the release point is also away from UI.
                if (isTouchDown && lastDetectTrans && CheckUIClick())
                {
                    if (targetSelectedEvent != null)
                    {
                        targetSelectedEvent(lastDetectTrans.gameObject);
                    }
                }
                lastDetectPos = null;
                isTouchDown = false;
                lastDetectTrans = null;
                return;
            }

            if (isTouchDown)
            {
                var touchPos = GetTouchPos();
                // The raycast is skipped while the pointer stays still, so targetSelectEvent is
                // not raised again every frame.
                if (lastDetectPos != null && touchPos == lastDetectPos.Value)
                    return;
                lastDetectPos = touchPos;

                Ray ray = Singleton<BattleCamerControl>.instance.MainCamera.ScreenPointToRay(touchPos);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    Debug.Log("Hit Something:" + hit.transform.gameObject.name);

                    // Staying on the same actor raises nothing further.
                    if (lastDetectTrans == hit.transform)
                    {
                        return;
                    }
                    if (detectTag == (hit.transform.tag))
                    {
                        if (targetSelectEvent != null)
                        {
                            targetSelectEvent(hit.transform.gameObject);
                        }
                        lastDetectTrans = hit.transform;
                    }
                    else
                    {
                        // Moving off a highlighted actor onto an untagged object sends null once,
                        // telling listeners to drop the hint.
                        if (lastDetectTrans != null)
                        {
                            lastDetectTrans = null;
                            if (targetSelectEvent != null)
                            {
                                targetSelectEvent(null);
                            }
                        }
                        
                    }
                }
                else
                {
                    if (lastDetectTrans != null)
                    {
                        lastDetectTrans = null;
                        if (targetSelectEvent != null)
                        {
                            targetSelectEvent(null);
                        }
                    }
                }
            }
        }

        bool IsTouchDown()
        {
            if (Input.touchCount == 1)
            {
                Touch myTouch = Input.GetTouch(0);
                if (myTouch.phase == TouchPhase.Began)
                {
                    return true;
                }
            }
            return Input.GetMouseButtonDown(0);
        }

        bool IsTouchUp()
        {
            if (Input.touchCount == 1)
            {
                Touch myTouch = Input.GetTouch(0);
                if (myTouch.phase == TouchPhase.Ended ||
                    myTouch.phase == TouchPhase.Canceled)
                {
                    return true;
                }
            }
            return Input.GetMouseButtonUp(0);
        }

        Vector3 GetTouchPos()
        {
            // Two or more touches fall back to the mouse position.
            if (Input.touchCount == 1)
            {
                Touch myTouch = Input.GetTouch(0);
                return myTouch.position;
            }
            else
            {
                return Input.mousePosition;
            }
        }

        /// <summary>
        /// Resets the press state and drops all event subscribers, but leaves Update hooked; End is
        /// what unhooks it.
        /// </summary>
        public void Clear()
        {
            this.isBlock = false;
            isTouchDown = false;
            lastDetectTrans = null;
            lastDetectPos = null;
            targetSelectEvent = null;
            targetSelectedEvent = null;
            extraGraphicRaycaster1 = null;
        }
    }
}
