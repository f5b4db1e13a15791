/*
 * Reads a stream from its current position to the end and returns those bytes as a new array.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CyveVia.Core.Extensions
{
    public static class StreamExtension
    {
        public static byte[] ToByteArray(this Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
