/*
 * Gathers fixed values for input checks and screens. It holds regex patterns for email and
 * password fields, media type names, byte-size limits, a list of US states for pickers, avatar URL
 * prefixes and sign-in provider names. The list and the string fields are static but not readonly,
 * so any code can change them for the whole app.
 */
using System;
using System.Collections.Generic;
using LanlaRia.Core.Utils;

namespace LanlaRia.Core.Constants
{
    public static class ViewConstants
    {
        public const String Email_RegexPattern = @"^(([^<>()[\]\.,;:\s@""]+(\.[^<>()[\]\.,;:\s@""]+)*)|("".+""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$";
        /// <summary>
        /// The password needs at least one digit, one lowercase letter and one uppercase letter,
        /// and 8 to 15 characters of any kind in total. For example, "Abcdefg1" passes, but
        /// "abcdefg1" fails because it has no uppercase letter.
        /// </summary>
        public const String Password_RegexPattern = @"^(?=.*\d)(?=.*[a-z])(?=.*[A-Z]).{8,15}$";
        public const String MediaTypeImage = "image/jpeg";
        public const String MediaTypeVideo = "video/mp4";

        /// <summary>
        /// Sizes are in bytes: 1024 is 1 KB, 1024 × 1024 = 1048576 is 1 MB, and 50 × 1048576 =
        /// 52428800 is 50 MB.
        /// </summary>
        public const int _1KB = 1024;
        public const int _1MB = 1048576;
        public const int _50MB = 52428800;

        /// <summary>
        /// The list has 51 entries, the 50 states plus DC, sorted by full name, so DC sits between
        /// Delaware and Florida. Each entry is built from the two-letter code followed by the
        /// display name.
        /// </summary>
        public static List<ElsariaTuple<String, String>> UsStates = new List<ElsariaTuple<String, String>>()
        {
            new ElsariaTuple<string, string>("AL", "Alabama"),
            new ElsariaTuple<string, string>("AK", "Alaska"),
            new ElsariaTuple<string, string>("AZ", "Arizona"),
            new ElsariaTuple<string, string>("AR", "Arkansas"),
            new ElsariaTuple<string, string>("CA", "California"),
            new ElsariaTuple<string, string>("CO", "Colorado"),
            new ElsariaTuple<string, string>("CT", "Connecticut"),
            new ElsariaTuple<string, string>("DE", "Delaware"),
            new ElsariaTuple<string, string>("DC", "Dist of Columbia"),
            new ElsariaTuple<string, string>("FL", "Florida"),
            new ElsariaTuple<string, string>("GA", "Georgia"),
            new ElsariaTuple<string, string>("HI", "Hawaii"),
            new ElsariaTuple<string, string>("ID", "Idaho"),
            new ElsariaTuple<string, string>("IL", "Illinois"),
            new ElsariaTuple<string, string>("IN", "Indiana"),
            new ElsariaTuple<string, string>("IA", "Iowa"),
            new ElsariaTuple<string, string>("KS", "Kansas"),
            new ElsariaTuple<string, string>("KY", "Kentucky"),
            new ElsariaTuple<string, string>("LA", "Louisiana"),
            new ElsariaTuple<string, string>("ME", "Maine"),
            new ElsariaTuple<string, string>("MD", "Maryland"),
            new ElsariaTuple<string, string>("MA", "Massachusetts"),
            new ElsariaTuple<string, string>("MI", "Michigan"),
            new ElsariaTuple<string, string>("MN", "Minnesota"),
            new ElsariaTuple<string, string>("MS", "Mississippi"),
            new ElsariaTuple<string, string>("MO", "Missouri"),
            new ElsariaTuple<string, string>("MT", "Montana"),
            new ElsariaTuple<string, string>("NE", "Nebraska"),
            new ElsariaTuple<string, string>("NV", "Nevada"),
            new ElsariaTuple<string, string>("NH", "New Hampshire"),
            new ElsariaTuple<string, string>("NJ", "New Jersey"),
            new ElsariaTuple<string, string>("NM", "New Mexico"),
            new ElsariaTuple<string, string>("NY", "New York"),
            new ElsariaTuple<string, string>("NC", "North Carolina"),
            new ElsariaTuple<string, string>("ND", "North Dakota"),
            new ElsariaTuple<string, string>("OH", "Ohio"),
            new ElsariaTuple<string, string>("OK", "Oklahoma"),
            new ElsariaTuple<string, string>("OR", "Oregon"),
            new ElsariaTuple<string, string>("PA", "Pennsylvania"),
            new ElsariaTuple<string, string>("RI", "Rhode Island"),
            new ElsariaTuple<string, string>("SC", "South Carolina"),
            new ElsariaTuple<string, string>("SD", "South Dakota"),
            new ElsariaTuple<string, string>("TN", "Tennessee"),
            new ElsariaTuple<string, string>("TX", "Texas"),
            new ElsariaTuple<string, string>("UT", "Utah"),
            new ElsariaTuple<string, string>("VT", "Vermont"),
            new ElsariaTuple<string, string>("VA", "Virginia"),
            new ElsariaTuple<string, string>("WA", "Washington"),
            new ElsariaTuple<string, string>("WV", "West Virginia"),
            new ElsariaTuple<string, string>("WI", "Wisconsin"),
            new ElsariaTuple<string, string>("WY", "Wyoming"),
        };

        /// <summary>
        /// Each avatar prefix ends with "name=", so the caller appends a name, which belongs in the
        /// query string and needs URL-encoding. The variants differ only in rounding, colours and,
        /// for the drawer, font size.
        /// </summary>
        public static String GeneratedAvatar = "https://ui-avatars.com/api/?rounded=true&background=ff5a60&color=ffffff&name=";
        public static String GeneratedAvatar_Gray = "https://ui-avatars.com/api/?rounded=true&background=E1E1E1&color=374048&name=";
        public static String GeneratedAvatar_NavDrawer = "https://ui-avatars.com/api/?rounded=false&background=e1e1e1&color=000000&font-size=0.4&name=";

        public static String MediaLoadingUrl = "res:default_img_load.png";

        /// <summary>
        /// The Google value is "googleAndroid", not "google".
        /// </summary>
        public const String Facebook = "facebook";
        public const String Google = "googleAndroid";
    }
}
