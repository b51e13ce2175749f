// Stand-in of Mono.Android's Java.Lang namespace: only the members that the app calls, run headless.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Java.Lang
{
    /// <summary>
    /// Base of every framework object. A .NET value put into a Java.Lang.Object (a Tag, an
    /// adapter item) is kept and given back by the conversions and by ToString().
    /// </summary>
    public class Object : IDisposable, Android.Runtime.IJavaObject
    {
        readonly object valore;

        public Object()
        {
        }

        internal Object(object valore)
        {
            this.valore = valore;
        }

        public IntPtr Handle
        {
            get { return IntPtr.Zero; }
        }

        internal object Valore
        {
            get { return valore; }
        }

        /// <summary>The object as it goes into a Java.Lang.Object slot: wrapped unless it is one already.</summary>
        internal static Object Avvolgi(object valore)
        {
            if (valore == null)
            {
                return null;
            }
            return valore as Object ?? new Object(valore);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return valore != null ? valore.ToString() : base.ToString();
        }

        public static implicit operator Object(int value)
        {
            return new Object(value);
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new Object(value);
        }

        public static explicit operator int(Object value)
        {
            if (value == null || !(value.valore is int))
            {
                throw new InvalidCastException("The object is not a java.lang.Integer");
            }
            return (int)value.valore;
        }

        public static explicit operator string(Object value)
        {
            if (value == null)
            {
                return null;
            }
            return value.ToString();
        }
    }

    public interface ICharSequence : Android.Runtime.IJavaObject, IEnumerable<char>
    {
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string testo;

        public String()
            : this("")
        {
        }

        public String(string testo)
        {
            this.testo = testo ?? "";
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

    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }

    public class Thread : Object
    {
        public static void Sleep(long time)
        {
            System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(time));
        }
    }

    public sealed class JavaSystem : Object
    {
        /// <summary>
        /// Ends the app: the host's UI loop stops, StandIn.ExitCode records the code, and the host
        /// process exits with it. The calling code does not go on: on the UI thread (or where no
        /// UI loop runs, as in a test) a StandIn.ExitException unwinds it; any other thread is
        /// parked for good while the UI loop's thread lives, as the process it belonged to has ended.
        /// </summary>
        public static void Exit(int status)
        {
            Android.Runtime.Ui.Esci(status);
        }
    }
}
