namespace LanlaRia.Core.Models
{
    /// <summary>
    /// ImageByteArray queue data to be inserted.
    /// </summary>
    public class ImageByteArray
    {
        ///<summary>
        /// byte array of the image.
        /// </summary>
        public byte[] Name { get; set; }
    }
}
