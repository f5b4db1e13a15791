/*
 * Gives an enum member a display name. ToString returns Name, and EnumUtil.GetEnumName uses that
 * text.
 */
using System;

namespace CyveVia.Core.Utils
{
    public class NameAttribute : Attribute
    {
        public string Name { get; set; }

        public NameAttribute() : base() { }
        public NameAttribute(string name) : base()
        {
            Name = name;
        }

        public override string ToString() => Name;
    }
}
