/*
 * Names three payment plans, valued 0, 1 and 2 in order.
 */
namespace LanlaRia.Core.Models.Payment
{
    public enum PaymentPlanType
    {
        FREEMIUM,
        PREMIUM_MONTHLY,
        PREMIUM_YEARLY
    }
}
