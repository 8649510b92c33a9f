/*
 * Holds per-state colors for button labels, all white by default. TextButton uses the first four
 * for text and the Effect colors for shadows; TextMailButton reads only the first four.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Extendsions/TextColor")]
    class TextColor : MonoBehaviour
    {
        public Color NormalColor = Color.white;
        public Color HighlightedColor = Color.white;
        public Color PressedColor = Color.white;
        public Color DisabledColor = Color.white;

        [Space(15.0f)]
        public Color EffectNormal = Color.white;
        public Color EffectHighlighted = Color.white;
        public Color EffectPressed = Color.white;
        public Color EffectDisabled = Color.white;
    }
}
