namespace TalbeTo.Droid
{
    public static class ConfigUtil
    {
        /// <summary>The image shown while a picked avatar loads.</summary>
        public const string defaultBaseImgUrl = "user_avatar_default.png";
    }
}
