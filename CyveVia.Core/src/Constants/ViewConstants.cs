/*
 * Holds app-wide view values: a password regex, button and task-state strings, MvvmCross colors, a
 * font-name enum, platform names and a fixed en-US culture. Everything is static and needs no
 * setup. The colors and the platform and task strings are static fields rather than constants, so
 * they are created when the class is first used.
 */
using System.Globalization;
using MvvmCross;
using MvvmCross.UI;

namespace CyveVia.Core.Constants
{
	public static class ViewConstants
	{
		/// <summary>
		/// The lookaheads require at least one digit, one lowercase and one uppercase ASCII letter
		/// anywhere in the input, and .{8,15} limits the total length to 8–15 characters, none of
		/// them a newline. "Passw0rd" matches, "password1" fails for lack of an uppercase letter,
		/// and a 16-character input fails even if it is otherwise valid.
		/// </summary>
		public const string Password_RegexPattern = @"^(?=.*\d)(?=.*[a-z])(?=.*[A-Z]).{8,15}$";

		public const string Zero = "0";
		public const string Save = "Save";
		public const string Done = "Done";
        public const string Edit = "Edit";
        public const string Cancel = "Cancel";

		/// <summary>
		/// Hex #FF5A60 is red 255, green 90, blue 96, the same channels that ColorCarnationDisabled
		/// uses below.
		/// </summary>
		public static MvxColor ColorCarnation = MvxColor.ParseHexString("#FF5A60");
		/// <summary>
		/// The four-argument constructor takes red, green, blue and alpha, and alpha 255 is fully
		/// opaque.
		/// </summary>
		public static MvxColor ColorBlack = new MvxColor(0, 0, 0, 255);
		/// <summary>
		/// Carnation's channels with alpha 125 of 255, so the color is roughly half transparent.
		/// </summary>
		public static MvxColor ColorCarnationDisabled = new MvxColor(255, 90, 96, 125);
		public static MvxColor ColorGrey = new MvxColor(128, 128, 128, 255);
        public static MvxColor ColorSilversand = new MvxColor(175, 179, 182, 255);
		public static MvxColor ColorWhite = new MvxColor(255, 255, 255, 255);
		/// <summary>
		/// Alpha 128 of 255 gives about 50 percent opacity.
		/// </summary>
		public static MvxColor ColorWhite50 = new MvxColor(255, 255, 255, 128);
		public static MvxColor ColorOxfordBlue = new MvxColor(55, 64, 73, 255);
		public static MvxColor ColorSeashell = new MvxColor(241, 241, 241, 255);
		public static MvxColor ColorMercury = MvxColor.ParseHexString("#E8E8E8");
		public static MvxColor ColorLimedSpruce = MvxColor.ParseHexString("#374048");
		public static MvxColor ColorLimedSpruce60 = MvxColor.ParseHexString("#99374048");
		public static MvxColor ColorSteelBlue = MvxColor.ParseHexString("#4680B4");
		public static MvxColor ColorLimedSpruce65 = MvxColor.ParseHexString("#435561");
		public static MvxColor ColorMaroonRed = MvxColor.ParseHexString("#9E0B0F");
        public static MvxColor ColorLightGrey = MvxColor.ParseHexString("#878c91");
		public static MvxColor ColorGrey4 = MvxColor.ParseHexString("#959595");
		public static MvxColor ColorSilver1 = MvxColor.ParseHexString("#CCCCCC");
		/// <summary>
		/// Same hex digits as ColorMercury, written in lowercase.
		/// </summary>
		public static MvxColor ColorMercury21 = MvxColor.ParseHexString("#e8e8e8");
        public static MvxColor ColorShark = MvxColor.ParseHexString("#303336");
        public static MvxColor ColorSilver2 = MvxColor.ParseHexString("#7D7E7E");
        public static MvxColor ColorShark2 = MvxColor.ParseHexString("#717171");
        public static MvxColor ColorLighterGrey = MvxColor.ParseHexString("#F1F1F1");
        public static MvxColor ColorDarkGrey = MvxColor.ParseHexString("#9B9B9B");
        public static MvxColor ColorEelGrey = MvxColor.ParseHexString("#C5C5C5");
        public static MvxColor ColorAnotherGrey = MvxColor.ParseHexString("#777777");
        public static MvxColor ColorAnotherDarkGrey = MvxColor.ParseHexString("#374049");
        public static MvxColor ColorAlto23 = MvxColor.ParseHexString("#DDDDDD");
        public static MvxColor ColorBlueMedium = MvxColor.ParseHexString("#FF6A60");
        /// <summary>
        /// The members have no explicit values, so they are numbered from 0 in declared order. BOLD
        /// and Bold are distinct members because C# names are case-sensitive.
        /// </summary>
        public enum Fonts
        {
            Avenir_Book,
            Avenir_Light,
            Avenir_Roman,
            Avenir_Medium,
            Avenir_Black,
            PlayfairDisplay_Bold,
            AntonRegular,
            AvenirLight,
            AvenirMedium,
            AvenirRoman,
            Avenir_LT_Std_Heavy,
            Avenir_LT_Std_Medium,
            Avenir_LT_Std_Roman,
            BOLD,
            Bold,
            BoldCaption,
            CourierBold,
            Demi,
            Edittext,
            ExtraBold,
            Fontawesome,
            Futura,
            Gabriola,
            GothamRoundedBookFont,
            GothamRoundedMediumFont,
            HeadingThree,
            HelveticaConDeuBd,
            ItalicCaption,
            LatoBlack,
            LatoBold,
            LatoRegular,
            Light,
            MavenProMedium,
            MavenProRegular,
            Montserrat,
            NorwesterRegular,
            ProximaNovaRegular,
            Regular,
            Robotolight,
            SemiBold,
            SmallBold,
            SofiaPro
        }

		public static string IOS = "IOS";
		public static string Android = "Android";
        public static string Platform = "Platform";
        public static string TaskOpen = "OPEN";
        public static string TaskDone = "DONE";
        public static string TaskDeleted = "DELETED";

        /// <summary>
        /// GetCultureInfo returns a cached read-only culture, so formatting stays en-US whatever
        /// the device's culture.
        /// </summary>
        public static CultureInfo CultureInfo = CultureInfo.GetCultureInfo("en-US");

	}
}
