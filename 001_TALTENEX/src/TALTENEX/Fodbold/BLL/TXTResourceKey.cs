namespace TALTENEX.Fodbold.BLL
{
    /// <summary>
    /// Translation keys by name, for TXT.Get.
    /// </summary>
    public static class TXTResourceKey
    {
        public const string choose_newsfeed = "choose_newsfeed";
        public const string newslist_viewcaption = "newslist_viewcaption";
        public const string notifications = "notifications";
    }
}
