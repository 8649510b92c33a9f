/*
 * A Button that recolors labels on its direct children at each state change. A child with both a
 * Text and a TextColor gets its text recolored. A child with both a Shadow and a TextColor gets
 * its shadow recolored. Unlike TextButton, it handles every matching child, searches no deeper
 * than one level, and gives shadows the same four colors as the text instead of the Effect fields.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extendsions/TextMailButton")]
    public class TextMailButton : Button
    {
        protected TextMailButton()
        {
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);

            SetTextColor(state);
            SetShadowColor(state);
        }

        private void SetTextColor(SelectionState state)
        {
            // Only direct children are visited; grandchildren are not searched.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform t = transform.GetChild(i);

                Text text = t.GetComponent<Text>();
                if (null == text)
                {
                    continue;
                }

                // The TextColor must sit on the same child as the Text.
                TextColor textColor = t.GetComponent<TextColor>();
                if (null == textColor)
                {
                    continue;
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
                    // Any other state value leaves the text color unchanged.
                    default:
                        break;
                }

            }
        }

        private void SetShadowColor(SelectionState state)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform t = transform.GetChild(i);

                Shadow shadow = t.GetComponent<Shadow>();
                if (null == shadow)
                {
                    continue;
                }

                // The shadow's TextColor is also read from that same child.
                TextColor textColor = t.GetComponent<TextColor>();
                if (null == textColor)
                {
                    continue;
                }

                // The shadow takes NormalColor through DisabledColor, the same values used for
                // that child's text.
                switch (state)
                {
                    case SelectionState.Normal:
                        shadow.effectColor = textColor.NormalColor;
                        break;
                    case SelectionState.Highlighted:
                        shadow.effectColor = textColor.HighlightedColor;
                        break;
                    case SelectionState.Pressed:
                        shadow.effectColor = textColor.PressedColor;
                        break;
                    case SelectionState.Disabled:
                        shadow.effectColor = textColor.DisabledColor;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
