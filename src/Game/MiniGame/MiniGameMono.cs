/*
 * Gives the non-MonoBehaviour mini-game code a component to run coroutines on. It is added to the
 * loaded root object, so its coroutines end when that object is destroyed. Once started, it asks
 * MiniGameProxy to update the time every quarter second. WaitCreateView polls once per frame until
 * the manager, its view and every tracked view object exist, then runs the caller's completion
 * action.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Game.MiniGame
{
    public class MiniGameMono : MonoBehaviour, IDisposable
    {
        public void Dispose()
        {
            
        }

        #region Lifecycle

        void Start()
        {
            // Update Time For MiniGameProxy
            StartCoroutine(this.UpdateTime());
        }

        void Update()
        {
            
        }

        #endregion

        #region Control

        public void WaitCreateView(Action p_on_complete)
        {
            LogHelper.Log("MiniGameMono.WaitCreateView(  )");

            StartCoroutine(this.CoroutineWait(p_on_complete));
        }

        #endregion

        #region Coroutine

        protected IEnumerator CoroutineWait(Action p_on_complete)
        {
            yield return new WaitForEndOfFrame();
            {
                MiniGameManager t_mini_game = MiniGameManager.GetInstance;
                // The instance is read again each frame until it exists.
                while (t_mini_game == null)
                {
                    LogHelper.LogWarnning("MiniGame.Instance is null.");
                    yield return new WaitForEndOfFrame();
                    t_mini_game = MiniGameManager.GetInstance;
                }

                // The view is read through the property on each pass, so a view assigned later is
                // picked up.
                while (t_mini_game.MiniGameView == null)
                {
                    LogHelper.Log("Wait Create View.");
                    yield return new WaitForEndOfFrame();
                }

                // Polls ViewCreated once per frame with no limit; the callback runs only after it
                // returns true.
                while (!t_mini_game.MiniGameView.ViewCreated())
                {
                    LogHelper.Log("Wait For Create MiniGame View.");
                    yield return new WaitForEndOfFrame();
                }

                LogHelper.Log("MiniGame view loaded: " + t_mini_game.MiniGameLevelId);
            }

            // A null callback is allowed; the wait still completes without calling anything.
            if (p_on_complete != null)
            {
                p_on_complete();
            }

            yield return null;
        }

        IEnumerator UpdateTime()
        {
            while (true)
            {
                // Runs for the component's lifetime: about four proxy updates per second, the
                // first coming 0.25 s after Start.
                yield return new WaitForSeconds(0.25f);

                Proxy<MiniGameProxy>.Instance.UpdateTime();
            }
        }

        /// <summary>
        /// Sends Pause to the main-logic FSM 6 seconds after starting and Resume 3 seconds after
        /// that.
        /// </summary>
        IEnumerator TestMiniGamePause()
        {
            LogHelper.Log("MiniGameMono.TestMiniGamePause()");

            yield return new WaitForSeconds(6);

            GameObject t_main_logic_go = MiniGameManager.GetInstance.MiniGameView.PlayMakerMainLogicGo;
            PlayMakerFSM t_fsm = t_main_logic_go.GetComponent<PlayMakerFSM>();
            t_fsm.SendEvent("Pause");

            yield return new WaitForSeconds(3);

            t_fsm.SendEvent("Resume");

            LogHelper.Log("MiniGameMono.TestMiniGamePause Finish()");
        }
        #endregion
    }
}
