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
            Text = text;
        }

        public string Text { get; }
    }

    public sealed class RequiredFieldAttribute : Attribute
    {
    }

    public sealed class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; }
    }

    public sealed class ObjectTypeAttribute : Attribute
    {
        public ObjectTypeAttribute(Type objectType)
        {
            ObjectType = objectType;
        }

        public Type ObjectType { get; }
    }

    public sealed class HelpUrlAttribute : Attribute
    {
        public HelpUrlAttribute(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }

    public sealed class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint)
        {
            Hint = hint;
        }

        public UIHint Hint { get; }
    }
}
