/*
 * Holds one shared status text in a static field that isn't readonly.
 */
namespace LanlaRia.Core.Constants
{
    public static class ResponseStatus
    {
        public static string STATUS_OK = "ok";
    }
}
