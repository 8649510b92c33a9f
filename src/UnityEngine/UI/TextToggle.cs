/*
 * A Toggle whose onChangeText recolors its direct child Text components. Each Text takes its
 * TextColor's PressedColor while the toggle is on and its NormalColor while it is off.
 */
using UnityEngine;

namespace UnityEngine.UI
{
  [AddComponentMenu(("UI/Extendsions/TextToggle"))]
    internal class TextToggle : Toggle
    {
        public bool isSetTextColor = true;

         protected TextToggle()
         {
         }

        public void onChangeText()
        {
            if (!isSetTextColor)
            {
                return;
            }

            // Only direct children are checked, and a Text with no TextColor keeps its current
            // color.
            for (int i = 0; i < this.transform.childCount; i++)
            {
                Transform trans = this.gameObject.transform.GetChild(i);
                Text text = trans.GetComponent<Text>();
                if (text != null)
                {
                    TextColor textcolor = text.GetComponent<TextColor>();
                    if (textcolor != null)
                    {
                        text.color = this.isOn ? textcolor.PressedColor : textcolor.NormalColor;
                    }
                }
            }
        }
    }
}
