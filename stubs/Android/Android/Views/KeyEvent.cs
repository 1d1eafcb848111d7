// Plain Android stand-in (stubs/): a key event keeps its action and key code.
namespace Android.Views
{
    public partial class KeyEvent : InputEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2,
    }

    public enum Keycode
    {
        Back = 4,
        Enter = 66,
        Del = 67,
    }
}
