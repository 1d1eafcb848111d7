namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// The animations of a fragment transition: entering, exiting, and the two used when the back
    /// stack is popped (0: none).
    /// </summary>
    public class FragmentTransitionInfo
    {
        public int EnterAnim { get; set; }

        public int ExitAnim { get; set; }

        public int PopEnterAnim { get; set; }

        public int PopExitAnim { get; set; }
    }
}
