/*
 * Input filter that accepts only hexadecimal characters into a text field, rejecting any insertion
 * that contains anything else.
 */
using System;
using System.Linq;
using Android.Text;
using Android.Graphics;
using Java.Lang;
namespace TELVIDEX.Android.Ubase.UI.Controlli
{
    public class FiltraHex: InputFilterLengthFilter
    {
        public FiltraHex()
            : this(0)
        {
        }
        public FiltraHex(int max)
            : base(max)
        {
        }
        /// <summary>
        /// Returning null keeps the inserted text unchanged, while returning an empty string drops
        /// the whole insertion. Example: pasting "1F" passes, but "1G" is rejected entirely because
        /// of the G.
        /// </summary>
        public override ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            for (int i = start; i < end; i++)
            {

                char oneChar = source.ElementAt(i);
                // char.IsDigit also accepts decimal digits from other Unicode scripts, not only 0
                // to 9.
                if (!char.IsDigit(oneChar) &&
                    oneChar!='a'&&
                    oneChar!='b'&&
                    oneChar!='c'&&
                    oneChar!='d'&&
                    oneChar!='e'&&
                    oneChar!='f'&&
                    oneChar!='A'&&
                    oneChar!='B'&&
                    oneChar!='C'&&
                    oneChar!='D'&&
                    oneChar!='E'&&
                    oneChar!='F')
                {
                    if(oneChar<'A' || oneChar>'F')
                    return new Java.Lang.String();
                }
            }
            return null;
        }
    }
}
