/*
 * A Button that, on each visual state change, also recolors the first Text and the first Shadow
 * found on it or below it. The colors come from the first TextColor found the same way. Text takes
 * the four plain colors and Shadow the four Effect colors. Each part is skipped when its component
 * or the TextColor is missing. A state other than the four listed leaves the colors as they were.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extendsions/TextButton")]
    public class TextButton : Button
    {
        protected TextButton()
        {
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            // The base transition runs first; the recoloring follows for the same state.
            base.DoStateTransition(state, instant);

            SetTextColor(state);
            SetShadowColor(state);
        }

        private void SetTextColor(SelectionState state)
        {
            // GetComponentInChildren checks this object and then its children and returns the
            // first match, so only one Text and one TextColor are used even when several exist.
            TextColor textColor = gameObject.transform.GetComponentInChildren<TextColor>();
            if (null == textColor)
            {
                return;
            }

            Text text = gameObject.transform.GetComponentInChildren<Text>();
            if (null == text)
            {
                return;
            }

            switch (state)
            {
                case SelectionState.Normal:
                    text.color = textColor.NormalColor;
                    break;
                case SelectionState.Highlighted:
                    text.color = textColor.HighlightedColor;
                    break;
                case SelectionState.Pressed:
                    text.color = textColor.PressedColor;
                    break;
                case SelectionState.Disabled:
                    text.color = textColor.DisabledColor;
                    break;
                default:
                    break;
            }

        }

        private void SetShadowColor(SelectionState state)
        {
            // The shadow update runs independently of the text update, so either can apply without
            // the other.
            Shadow shadow = gameObject.transform.GetComponentInChildren<Shadow>();
            if (null == shadow)
            {
                return;
            }


            TextColor textColor = gameObject.transform.GetComponentInChildren<TextColor>();
            if (null == textColor)
            {
                return;
            }

            switch (state)
            {
                case SelectionState.Normal:
                    shadow.effectColor = textColor.EffectNormal;
                    break;
                case SelectionState.Highlighted:
                    shadow.effectColor = textColor.EffectHighlighted;
                    break;
                case SelectionState.Pressed:
                    shadow.effectColor = textColor.EffectPressed;
                    break;
                case SelectionState.Disabled:
                    shadow.effectColor = textColor.EffectDisabled;
                    break;
                default:
                    break;
            }
        }
    }
}
