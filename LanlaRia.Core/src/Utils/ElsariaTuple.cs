using System;

namespace LanlaRia.Core.Utils
{
    /// <summary>
    /// A pair usable wherever a Tuple&lt;T1,T2&gt; is expected (e.g. state code and name).
    /// </summary>
    public class ElsariaTuple<T1, T2> : Tuple<T1, T2>
    {
        public ElsariaTuple(T1 item1, T2 item2) : base(item1, item2)
        {
        }
    }
}
