/*
 * Marker attribute with AllMembers and Conditional flags, applicable to most member kinds and
 * excluded from code coverage. It declares no behaviour of its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace solsanix.RefitInternalGenerated
{
    [ExcludeFromCodeCoverage]
    [AttributeUsage (AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate)]
    sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
