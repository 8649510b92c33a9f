/*
 * Keeps a switch's model animation in line with SwitchAttachment.SwitchResult. UpdateSwitchView
 * runs once the model has loaded and again on every state change the attachment reports. It plays
 * the steady on/off pose when nothing is playing yet, a transition animation when the current
 * animation belongs to the opposite state, and nothing otherwise. Each Play method plays the same
 * sound before its animation.
 */
using Game.Graph;
using Game.PVE;
using System;
using UnityEngine;

namespace Game.Wonderland
{
    public class SwitchAttachmentView : AttachmentView
    {
        /// <summary>
        /// As UpdateSwitchView uses them, ANIM_NAME_OPEN and ANIM_NAME_CLOSE are the transitions,
        /// while ANIM_NAME_STATUS_ON and ANIM_NAME_STATUS_OFF are the steady poses.
        /// </summary>
        public const string ANIM_NAME_OPEN = "on";
        public const string ANIM_NAME_CLOSE = "off";
        public const string ANIM_NAME_STATUS_ON = "on_baochi";
        public const string ANIM_NAME_STATUS_OFF = "off_baochi";

        #region Constructor

        public SwitchAttachmentView(IAttachment p_attachment) : base(p_attachment)
        {
        }

        protected override void LoadModelCallback(string p_res_name, GameObject p_go)
        {
            base.LoadModelCallback(p_res_name, p_go);
            // Refreshes right after the model loads, so a switch whose state was set before
            // loading shows the right pose.
            UpdateSwitchView();
        }

        #endregion Constructor

        #region Property

        public SwitchAttachment SwitchAttachment
        {
            get
            {
                return Attachment as SwitchAttachment;
            }
        }

        #endregion Property

        #region Function

        protected override void SetAttachmentGoVisibility(bool p_visible)
        {
            base.SetAttachmentGoVisibility(p_visible);
        }

        #endregion Function

        #region Action

        /// <summary>
        /// Example: if the switch turns On while "off_baochi" is playing, "on" plays; if "on" or
        /// "on_baochi" is already playing, nothing changes. Any other current animation name also
        /// leaves the view unchanged.
        /// </summary>
        public void UpdateSwitchView()
        {
            if (SwitchAttachment.SwitchResult)
            {
                if (string.IsNullOrEmpty(CurPlayingAnimName))
                {
                    PlayStatusOn();
                    return;
                }

                if (CurPlayingAnimName == ANIM_NAME_STATUS_OFF
                    || CurPlayingAnimName == ANIM_NAME_CLOSE)
                {
                    PlayOpen();
                    return;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(CurPlayingAnimName))
                {
                    PlayStatusOff();
                    return;
                }

                if (CurPlayingAnimName == ANIM_NAME_STATUS_ON
                    || CurPlayingAnimName == ANIM_NAME_OPEN)
                {
                    PlayClose();
                    return;
                }
            }
        }

        /// <summary>
        /// True only for OnlyOnce switches.
        /// </summary>
        protected bool IsTypeA()
        {
            if (SwitchAttachment.SwitchType == SwitchType.OnlyOnce)
            {
                return true;
            }
            return false;
        }

        protected void PlayStatusOn()
        {
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound06", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);
            PlayAnimation(ANIM_NAME_STATUS_ON, WrapMode.Once);
        }

        protected void PlayStatusOff()
        {
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound06", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);
            PlayAnimation(ANIM_NAME_STATUS_OFF, WrapMode.Once);
        }

        protected void PlayOpen()
        {
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound06", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);
            PlayAnimation(ANIM_NAME_OPEN, WrapMode.Once);
        }

        protected void PlayClose()
        {
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "wondersound06", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew);
            PlayAnimation(ANIM_NAME_CLOSE, WrapMode.Once);
        }

        public void OnSwichStateChanged(SwitchState p_pre_state, SwitchState p_new_state)
        {
            UpdateSwitchView();
        }        

        #endregion Action
    }
}
