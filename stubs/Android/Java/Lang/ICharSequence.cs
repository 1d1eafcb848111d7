// Plain Android stand-in (stubs/): java.lang.CharSequence, text that Java takes (a string or a
// styled text).
namespace Java.Lang
{
    public partial interface ICharSequence : Android.Runtime.IJavaObject
    {
        int Length();

        char CharAt(int index);

        ICharSequence SubSequenceFormatted(int start, int end);

        string ToString();
    }
}
