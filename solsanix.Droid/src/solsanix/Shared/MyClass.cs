/*
 * Declares an empty public class with only a parameterless constructor.
 */
namespace solsanix.Shared
{
    public class MyClass
    {
        public MyClass()
        {
        }
    }
}
