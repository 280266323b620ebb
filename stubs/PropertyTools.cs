// Stand-in for the PropertyTools.DataAnnotations attributes (not served on NuGet) that
// ScannerConfig carries for the host's property editor. Plain attributes with no behaviour.
using System;

namespace PropertyTools.DataAnnotations
{
    public enum SelectorStyle
    {
        ComboBox
    }

    public class BrowsableAttribute : Attribute
    {
        public BrowsableAttribute(bool browsable)
        {
            Browsable = browsable;
        }

        public bool Browsable { get; }
    }

    public class DisplayNameAttribute : Attribute
    {
        public DisplayNameAttribute(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }
    }

    public class CategoryAttribute : Attribute
    {
        public CategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; }
    }

    public class InputFilePathAttribute : Attribute
    {
    }

    public class SelectorStyleAttribute : Attribute
    {
        public SelectorStyleAttribute(SelectorStyle style)
        {
            Style = style;
        }

        public SelectorStyle Style { get; }
    }
}
