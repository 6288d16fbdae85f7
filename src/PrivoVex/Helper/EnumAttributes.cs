using System;

namespace PrivoVex.Helper
{
    /// <summary>
    /// Base of the attributes that attach one string to an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class StringValueAttribute : Attribute
    {
        protected StringValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    /// <summary>
    /// String-table key or text of an enum member.
    /// </summary>
    public sealed class EnumStringAttribute : StringValueAttribute
    {
        public EnumStringAttribute(string value) : base(value) { }
    }

    /// <summary>
    /// Culture code of a language.
    /// </summary>
    public sealed class CultureCodeAttribute : StringValueAttribute
    {
        public CultureCodeAttribute(string value) : base(value) { }
    }

    /// <summary>
    /// Executable name or command string of an enum member.
    /// </summary>
    public sealed class GetExeAttribute : StringValueAttribute
    {
        public GetExeAttribute(string value) : base(value) { }
    }

    /// <summary>
    /// Image URI or string-table key of an enum member.
    /// </summary>
    public sealed class ImageAttribute : StringValueAttribute
    {
        public ImageAttribute(string value) : base(value) { }
    }

    /// <summary>
    /// "1" when the member's text is hidden, "0" when it is shown.
    /// </summary>
    public sealed class HideTextAttribute : StringValueAttribute
    {
        public HideTextAttribute(string value) : base(value) { }
    }
}
