/*
 * Provides an input filter that rejects single blocked characters as they are typed.
 */
using System.Collections.Generic;

using Android.Text;

using Java.Lang;

namespace AlreTor.BLL.CurrentPlatform.Text
{
    public class InputFilterCharacterBlock : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// Each blocked char is kept as a one-character string, so it can be compared with the
        /// inserted text.
        /// </summary>
        readonly List<string> _blockedChars = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="InputFilterCharacterBlock"/> class.
        /// </summary>
        public InputFilterCharacterBlock(params char[] blockedChars)
        {
            if (blockedChars != null)
            {
                blockedChars.ForEach(x => _blockedChars.Add(x.ToString()));
            }
        }


        #region IInputFilter

        /// <summary>
        /// Returning an empty sequence discards the insertion, and returning null keeps the input
        /// unchanged. A match needs the whole inserted range to equal one blocked character, so an
        /// insertion of several characters that contains one of them passes.
        /// </summary>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            if ((source != null) && _blockedChars.Contains(source.ToString().Substring(start, end - start)))
            {
                return Android.Runtime.CharSequence.ArrayFromStringArray(new string[] { "" })[0];
            }

            return null;
        }

        #endregion
    }
}
