/*
 * Empty reply type, so by default Json.NET discards every field of the reply.
 */
namespace LanlaRia.Core.Models.User
{
    public class SignOutResponseData
    {
    }
}
