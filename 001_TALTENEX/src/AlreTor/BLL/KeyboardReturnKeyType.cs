/*
 * Keyboard return-key kinds, where Undefined is first and so is the default zero value.
 */
namespace AlreTor.BLL;

public enum KeyboardReturnKeyType
{
    Undefined,
    Done,
    Go,
    Next,
    Search,
    Send
}
