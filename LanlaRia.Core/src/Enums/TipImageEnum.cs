/*
 * Lists kinds of tip image; Discount is the only member.
 */
namespace LanlaRia.Core.Enums
{
    public enum TipImageEnum
    {
        Discount
    }
}
