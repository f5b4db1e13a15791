using System;
using System.Diagnostics.CodeAnalysis;


namespace RefitInternalGenerated
{
	/// <summary>
	/// A Type / field / method / constructor / property / event is flagged with the Preserve attribute to
	/// instruct the Mono linker that the  Type / field / method / constructor / property / event so
	/// decorated should not be removed.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
	internal sealed class PreserveAttribute : Attribute
	{
		///
		/// Whether to recursively apply [Preserve] to all members in the type.
		///
		public bool AllMembers;
		///
		/// Whether the [Preserve] attribute is conditional upon the assembly being linked.
		///
		public bool Conditional;
	}
}
