// Stand-in of Mono.Android's Android.Text namespaces: input filters, input types and the
// arguments of the text events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassNumber = 2,
        NumberFlagDecimal = 8192
    }

    public interface ISpanned : ICharSequence
    {
    }

    public interface IInputFilter : Android.Runtime.IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    /// <summary>Keeps the text within max characters; null keeps the source as it is.</summary>
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        readonly int max;

        public InputFilterLengthFilter(int max)
        {
            this.max = max;
        }

        public virtual ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var resta = max - (dest.Count() - (dend - dstart));
            if (resta <= 0)
            {
                return new Java.Lang.String("");
            }
            if (resta >= end - start)
            {
                return null;
            }
            // This stub cuts at resta characters even inside a surrogate pair and returns a new
            // String; Android's LengthFilter steps back before a high surrogate and returns
            // source.subSequence, which keeps spans.
            return new Java.Lang.String(source.ToString().Substring(start, resta));
        }
    }

    /// <summary>
    /// Holds no spans, unlike Android's SpannedString.
    /// </summary>
    internal sealed class SpannedString : Java.Lang.Object, ISpanned
    {
        readonly string testo;

        internal SpannedString(string testo)
        {
            this.testo = testo;
        }

        public override string ToString()
        {
            return testo;
        }

        public IEnumerator<char> GetEnumerator()
        {
            return testo.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; private set; }

        public int Start { get; private set; }

        public int BeforeCount { get; private set; }

        public int AfterCount { get; private set; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod : Android.Runtime.IJavaObject
    {
    }

    /// <summary>Set on a field, it shows its text as dots.</summary>
    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        static readonly PasswordTransformationMethod instance = new PasswordTransformationMethod();

        PasswordTransformationMethod()
        {
        }

        public static PasswordTransformationMethod Instance
        {
            get { return instance; }
        }
    }
}
