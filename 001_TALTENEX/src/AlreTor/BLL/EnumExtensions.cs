namespace AlreTor.BLL
{
    public static class EnumExtensions
    {
        public static bool IsIOS(this Platform platform) => platform == Platform.iOS;

        public static bool IsAndroid(this Platform platform) => platform == Platform.Android;

        /// <summary>True when all bits of flag are set in value.</summary>
        public static bool Has<T>(this T value, T flag) where T : struct, System.Enum => value.HasFlag(flag);

        /// <summary>The member of T with the same name; throws where T has no such member.</summary>
        public static T ToEnum<T>(this System.Enum value) where T : struct, System.Enum => System.Enum.Parse<T>(value.ToString());
    }
}
