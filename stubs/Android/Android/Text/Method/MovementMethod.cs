// Plain Android stand-in (stubs/): how a text view moves through its text (links, scrolling).
namespace Android.Text.Method
{
    public partial interface IMovementMethod : Android.Runtime.IJavaObject
    {
    }

    public partial class BaseMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }

    public partial class ScrollingMovementMethod : BaseMovementMethod
    {
        public static IMovementMethod Instance { get; } = new ScrollingMovementMethod();
    }

    public partial class LinkMovementMethod : ScrollingMovementMethod
    {
        public static new IMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    public partial interface ITransformationMethod : Android.Runtime.IJavaObject
    {
    }

    public partial class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }

    public partial class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod();
    }

    public partial interface IKeyListener : Android.Runtime.IJavaObject
    {
    }

    public partial class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        DigitsKeyListener(string accepted) { Accepted = accepted; }

        /// <summary>
        /// Keeps the accepted characters as the string given; the platform class shows them only to
        /// subclasses, as a char array.
        /// </summary>
        public string Accepted { get; }

        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);
    }
}
