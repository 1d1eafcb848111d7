namespace AlreTor.BLL
{
    public static class EnumExtensions
    {
        public static bool IsIOS(this Platform platform) => platform == Platform.iOS;

        public static bool IsAndroid(this Platform platform) => platform == Platform.Android;

        /// <summary>The member of T with the same name; throws where T has no such member.</summary>
        public static T ToEnum<T>(this System.Enum value) where T : struct, System.Enum => System.Enum.Parse<T>(value.ToString());
    }
}
