// Stand-in of Mono.Android's Android.Views namespace: views hold their state in memory and raise
// their events; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum Keycode
    {
        Del = 67
    }

    public interface IViewParent : IJavaObject
    {
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        static int prossimoId = 1;

        public View(Context context)
        {
            Context = context;
            Id = NoId;
            Visibility = ViewStates.Visible;
            Enabled = true;
        }

        public Context Context { get; private set; }

        public virtual int Id { get; set; }

        public virtual ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public virtual Java.Lang.Object Tag { get; set; }

        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent { get; internal set; }

        /// <summary>Nothing is laid out, so every size is 0.</summary>
        public int Width
        {
            get { return 0; }
        }

        public int Height
        {
            get { return 0; }
        }

        public int MeasuredWidth
        {
            get { return 0; }
        }

        public int MeasuredHeight
        {
            get { return 0; }
        }

        public IBinder WindowToken
        {
            // Always the same token here; Android's WindowToken is null while the view is not
            // attached to a window.
            get { return Finestra.Token; }
        }

        public event EventHandler Click;

        /// <summary>Raised by a hardware key; the host types text as a soft keyboard does, without keys.</summary>
        public event EventHandler<KeyEventArgs> KeyPress;

        internal static int NuovoId()
        {
            return System.Threading.Interlocked.Increment(ref prossimoId) - 1;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Trova(id);
        }

        internal virtual View Trova(int id)
        {
            return id != NoId && Id == id ? this : null;
        }

        public virtual bool PerformClick()
        {
            var handler = Click;
            if (handler == null)
            {
                return false;
            }
            handler(this, EventArgs.Empty);
            return true;
        }

        public bool RequestFocus()
        {
            var activity = Context as Android.App.Activity;
            if (activity == null)
            {
                return false;
            }
            // Focus moves here whatever Focusable, Enabled or Visibility say; Android's
            // RequestFocus returns false for a view that cannot take focus.
            activity.Fuoco = this;
            return true;
        }

        /// <summary>
        /// Does nothing here; on Android it runs the measure pass that sets MeasuredWidth and
        /// MeasuredHeight, which stay 0 in this stub.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        public void RefreshDrawableState()
        {
        }

        internal Color Sfondo { get; private set; }

        public virtual void SetBackgroundColor(Color color)
        {
            Sfondo = color;
        }

        /// <summary>
        /// The padding is dropped here; Android keeps it on the view.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode)
            {
                Handled = handled;
                KeyCode = keyCode;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; private set; }
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> figli = new List<View>();

        protected ViewGroup(Context context)
            : base(context)
        {
        }

        public int ChildCount
        {
            get
            {
                lock (figli)
                {
                    return figli.Count;
                }
            }
        }

        public View GetChildAt(int index)
        {
            lock (figli)
            {
                return index >= 0 && index < figli.Count ? figli[index] : null;
            }
        }

        public virtual void AddView(View child)
        {
            AddView(child, child.LayoutParameters ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent));
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            if (child.Parent != null)
            {
                // Android's error reaches C# as Java.Lang.IllegalStateException; this stub throws
                // InvalidOperationException instead, which a catch of the former does not take.
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.LayoutParameters = @params;
            child.Parent = this;
            lock (figli)
            {
                figli.Add(child);
            }
        }

        public virtual void RemoveAllViews()
        {
            lock (figli)
            {
                foreach (var figlio in figli)
                {
                    figlio.Parent = null;
                }
                figli.Clear();
            }
        }

        internal List<View> Figli()
        {
            lock (figli)
            {
                return new List<View>(figli);
            }
        }

        /// <summary>Replaces the children at once (a list's rows), keeping the views that stay.</summary>
        internal void SostituisciFigli(IList<View> nuovi)
        {
            lock (figli)
            {
                foreach (var figlio in figli)
                {
                    figlio.Parent = null;
                }
                figli.Clear();
                foreach (var figlio in nuovi)
                {
                    var genitore = figlio.Parent as ViewGroup;
                    if (genitore != null)
                    {
                        genitore.Rimuovi(figlio);
                    }
                    figlio.Parent = this;
                    figli.Add(figlio);
                }
            }
        }

        void Rimuovi(View figlio)
        {
            lock (figli)
            {
                figli.Remove(figlio);
                figlio.Parent = null;
            }
        }

        internal override View Trova(int id)
        {
            var trovata = base.Trova(id);
            if (trovata != null || id == NoId)
            {
                return trovata;
            }
            foreach (var figlio in Figli())
            {
                trovata = figlio.Trova(id);
                if (trovata != null)
                {
                    return trovata;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var vista = Inflatore.Crea(context, resource, root);
            if (root != null && attachToRoot)
            {
                root.AddView(vista);
                return root;
            }
            return vista;
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    /// <summary>The screen of a phone held upright: 1080 x 1920 pixels at density 3 (360 x 640 dp).</summary>
    public class Display : Java.Lang.Object
    {
        internal const int Larghezza = 1080;
        internal const int Altezza = 1920;
        internal const float Densita = 3f;

        public int Width
        {
            get { return Larghezza; }
        }

        public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = Larghezza;
            outMetrics.HeightPixels = Altezza;
            outMetrics.Density = Densita;
        }
    }

    internal sealed class Finestra : Java.Lang.Object, IWindowManager, IBinder
    {
        internal static readonly Finestra Token = new Finestra();

        public Display DefaultDisplay
        {
            get { return new Display(); }
        }
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        Java.Lang.ICharSequence TitleFormatted { get; }

        bool IsVisible { get; }

        IMenuItem SetTitle(Java.Lang.ICharSequence title);

        IMenuItem SetVisible(bool visible);
    }

    public static class IMenuItemExtensions
    {
        public static IMenuItem SetTitle(this IMenuItem self, string title)
        {
            return self.SetTitle(new Java.Lang.String(title));
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    /// <summary>There is no soft keyboard, so there is none to hide.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            return false;
        }
    }
}
