namespace AlreTor.BLL
{
    public static class EnumExtensions
    {
        public static bool IsIOS(this Platform platform) => platform == Platform.iOS;

        public static bool IsAndroid(this Platform platform) => platform == Platform.Android;
    }
}
