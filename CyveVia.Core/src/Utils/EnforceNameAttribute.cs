/*
 * Set on an enum, it tells EnumUtil.GetEnumName what to do with a member that has no
 * NameAttribute: throw, or use the member name. The parameterless constructor picks the member
 * name.
 */
using System;


namespace CyveVia.Core.Utils
{
    [AttributeUsage(AttributeTargets.Enum)]
    public class EnforceNameAttribute : Attribute
    {
        public enum EnforcementNameEnum
        {
            ThrowException,
            DefaultToValue
        }

        public EnforcementNameEnum EnforcementType { get; set; }

        public EnforceNameAttribute()
        {
            EnforcementType = EnforcementNameEnum.DefaultToValue;
        }

        public EnforceNameAttribute(EnforcementNameEnum enforcementType)
        {
            EnforcementType = enforcementType;
        }
    }
}
