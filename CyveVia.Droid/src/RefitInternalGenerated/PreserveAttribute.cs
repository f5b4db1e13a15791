/*
 * Declares a sealed attribute with no behaviour of its own that can be placed on types,
 * constructors, methods, properties, fields, events, interfaces and delegates, and is excluded
 * from code coverage.
 */
namespace CyveVia.Droid.RefitInternalGenerated
{
    /// <summary>
    ///     Marks the code for inclusion during Xamarin linking.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.AttributeUsage(global::System.AttributeTargets.Class | global::System.AttributeTargets.Struct | global::System.AttributeTargets.Enum | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Method | global::System.AttributeTargets.Property | global::System.AttributeTargets.Field | global::System.AttributeTargets.Event | global::System.AttributeTargets.Interface | global::System.AttributeTargets.Delegate)]
    internal sealed class PreserveAttribute : global::System.Attribute
    {
        /// <summary>
        /// Both flags default to false and change only through named arguments, e.g.
        /// [Preserve(AllMembers = true)].
        /// </summary>
        public bool AllMembers;

        public bool Conditional;
    }
}
