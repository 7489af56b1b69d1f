// Small replacement for PlayMaker: the attributes the game's actions carry. They only describe the
// actions and their fields (for an editor); nothing here reads them at run time.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>The kind of editor field a variable wants.</summary>
    public enum UIHint
    {
        Layer,
        Variable
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
        }
    }

    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category)
        {
        }
    }

    public sealed class ObjectTypeAttribute : Attribute
    {
        public ObjectTypeAttribute(Type objectType)
        {
        }
    }

    public sealed class HelpUrlAttribute : Attribute
    {
        public HelpUrlAttribute(string url)
        {
        }
    }

    public sealed class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint)
        {
        }
    }
}
