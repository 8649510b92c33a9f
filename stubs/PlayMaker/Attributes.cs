// Part of the PlayMaker stand-in: the editor attributes on actions and their fields (they change nothing at run time).
using System;

namespace HutongGames.PlayMaker
{
    public enum UIHint
    {
        Variable,
        FsmEvent,
    }

    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint)
        {
            Hint = hint;
        }

        public UIHint Hint { get; private set; }
    }

    public class RequiredFieldAttribute : Attribute
    {
    }
}
