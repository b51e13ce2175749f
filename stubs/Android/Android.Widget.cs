// Stand-in of Mono.Android's Android.Widget namespace (text, buttons, images, progress and
// containers): views hold their state in memory and raise their events; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android's widgets as state kept in memory: text views run their input filters and
    /// raise their text events at once, check and radio buttons toggle on a tap, a radio group
    /// unchecks its other buttons, and progress bars hold their value within range; the layout and
    /// drawing setters keep nothing.
    /// </summary>
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class TextView : View
    {
        string testo = "";
        int selezione;
        IInputFilter[] filtri = new IInputFilter[0];

        public TextView(Context context)
            : base(context)
        {
            // A fixed black, where Android takes the default text colour from the theme.
            CurrentTextColor = Color.Black.ToArgb();
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2
        }

        /// <summary>
        /// Setting the text, from code as from the user, runs the input filters and raises
        /// TextChanged and AfterTextChanged at once, even from inside their own handlers.
        /// </summary>
        public virtual string Text
        {
            get { return testo; }
            set { Sostituisci(0, testo.Length, value ?? "", true); }
        }

        /// <summary>
        /// Gives back the value that was set; Mono.Android's getter returns pixels while its setter
        /// takes scaled pixels, so there the two can differ.
        /// </summary>
        public float TextSize { get; set; }

        public int CurrentTextColor { get; private set; }

        public int SelectionStart
        {
            get { return selezione; }
        }

        public ITransformationMethod TransformationMethod { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public IInputFilter[] GetFilters()
        {
            return filtri;
        }

        public void SetFilters(IInputFilter[] filters)
        {
            filtri = filters ?? new IInputFilter[0];
        }

        /// <summary>
        /// The buffer type is ignored, where Android uses it to choose a spannable or editable
        /// buffer.
        /// </summary>
        public void SetText(string text, BufferType type)
        {
            Text = text;
        }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color.ToArgb();
        }

        /// <summary>
        /// This and the setters below keep nothing, where Android applies drawables, widths, the
        /// input type and single-line mode to how the view lays out and takes input.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }

        public void SetMinWidth(int minPixels)
        {
        }

        public void SetWidth(int pixels)
        {
        }

        public void SetRawInputType(InputTypes type)
        {
        }

        public void SetSingleLine()
        {
        }

        public void SetSingleLine(bool singleLine)
        {
        }

        internal void ImpostaSelezione(int indice)
        {
            if (indice < 0 || indice > testo.Length)
            {
                // Throws .NET's IndexOutOfRangeException, where Mono.Android gives
                // Java.Lang.IndexOutOfBoundsException.
                throw new IndexOutOfRangeException("setSpan (" + indice + " ... " + indice + ") ends beyond length " + testo.Length);
            }
            selezione = indice;
        }

        /// <summary>What a user's typing does: the old text is cleared, then each character goes in at the cursor.</summary>
        internal void Digita(string caratteri)
        {
            Sostituisci(0, testo.Length, "", false);
            foreach (var c in caratteri)
            {
                var punto = Math.Min(Math.Max(selezione, 0), testo.Length);
                Sostituisci(punto, punto, c.ToString(), false);
            }
        }

        /// <summary>
        /// Replaces testo[da, a) with the text, through the filters (which see an empty text when
        /// code sets the whole text), then raises the events. The cursor goes to the start when
        /// code sets the text, after the insertion when the user types.
        /// </summary>
        void Sostituisci(int da, int a, string inserito, bool daCodice)
        {
            Java.Lang.ICharSequence sorgente = new Java.Lang.String(inserito);
            var dest = new SpannedString(daCodice ? "" : testo);
            var dStart = daCodice ? 0 : da;
            var dEnd = daCodice ? 0 : a;
            foreach (var filtro in filtri)
            {
                var filtrato = filtro.FilterFormatted(sorgente, 0, sorgente.ToString().Length, dest, dStart, dEnd);
                if (filtrato != null)
                {
                    sorgente = filtrato;
                }
            }
            var nuovo = sorgente.ToString();
            testo = testo.Substring(0, da) + nuovo + testo.Substring(a);
            selezione = daCodice ? 0 : da + nuovo.Length;
            var cambiato = TextChanged;
            if (cambiato != null)
            {
                cambiato(this, new TextChangedEventArgs(testo, da, a - da, nuovo.Length));
            }
            var dopo = AfterTextChanged;
            if (dopo != null)
            {
                dopo(this, new AfterTextChangedEventArgs());
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context)
            : base(context)
        {
        }

        public void SetSelection(int index)
        {
            ImpostaSelezione(index);
        }
    }

    public class Button : TextView
    {
        public Button(Context context)
            : base(context)
        {
        }
    }

    public abstract class CompoundButton : Button
    {
        bool selezionato;

        protected CompoundButton(Context context)
            : base(context)
        {
        }

        /// <summary>A change raises CheckedChange; setting the same value raises nothing.</summary>
        public virtual bool Checked
        {
            get { return selezionato; }
            set
            {
                if (selezionato == value)
                {
                    return;
                }
                selezionato = value;
                var handler = CheckedChange;
                if (handler != null)
                {
                    handler(this, new CheckedChangeEventArgs(value));
                }
                var gruppo = Parent as RadioGroup;
                if (gruppo != null && this is RadioButton)
                {
                    gruppo.Cambiato((RadioButton)this);
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>A tap toggles the state first, then raises Click.</summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        internal virtual void Toggle()
        {
            Checked = !Checked;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context)
            : base(context)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context)
            : base(context)
        {
        }

        /// <summary>A tap checks a radio button; it never unchecks it.</summary>
        internal override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context)
            : base(context)
        {
        }

        /// <summary>What the view shows: a drawable's name, a bitmap's size, or null.</summary>
        internal string Immagine { get; private set; }

        /// <summary>0 clears the image; any other id must be a drawable of the app.</summary>
        public void SetImageResource(int resId)
        {
            Immagine = resId == 0 ? null : Android.Content.Res.Pacchetto.Di(Context).Drawable(resId);
        }

        public void SetImageBitmap(Bitmap bm)
        {
            Immagine = bm == null ? null : "bitmap " + bm.Width + "x" + bm.Height;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context)
            : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        int max = 100;
        int progresso;

        public ProgressBar(Context context)
            : base(context)
        {
        }

        public virtual int Max
        {
            get { return max; }
            set
            {
                max = Math.Max(value, 0);
                if (progresso > max)
                {
                    Progress = max;
                }
            }
        }

        /// <summary>Kept within 0..Max.</summary>
        public virtual int Progress
        {
            get { return progresso; }
            set
            {
                var nuovo = Math.Min(Math.Max(value, 0), max);
                if (nuovo == progresso)
                {
                    return;
                }
                progresso = nuovo;
                Cambiato();
            }
        }

        internal virtual void Cambiato()
        {
        }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context)
            : base(context)
        {
        }
    }

    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context)
            : base(context)
        {
        }

        /// <summary>Raised when Progress changes, not when it is set to the value it has.</summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal override void Cambiato()
        {
            var handler = ProgressChanged;
            if (handler != null)
            {
                handler(this, new ProgressChangedEventArgs(this, Progress, false));
            }
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; private set; }

            public int Progress { get; private set; }

            public bool FromUser { get; private set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight)
                : base(width, height)
            {
                Weight = weight;
            }

            public float Weight { get; set; }
        }
    }

    /// <summary>Its radio buttons are exclusive: checking one unchecks the one checked before.</summary>
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context)
            : base(context)
        {
            CheckedRadioButtonId = NoId;
            Orientation = Orientation.Vertical;
        }

        public int CheckedRadioButtonId { get; private set; }

        /// <summary>A radio button without an id gets a new one, as View.generateViewId() gives.</summary>
        public override void AddView(View child, ViewGroup.LayoutParams @params)
        {
            var radio = child as RadioButton;
            if (radio != null && radio.Id == NoId)
            {
                radio.Id = NuovoId();
            }
            base.AddView(child, @params);
            if (radio != null && radio.Checked)
            {
                Cambiato(radio);
            }
        }

        internal void Cambiato(RadioButton radio)
        {
            if (radio.Checked)
            {
                var prima = CheckedRadioButtonId;
                CheckedRadioButtonId = radio.Id;
                var vecchio = prima != radio.Id ? FindViewById<View>(prima) as RadioButton : null;
                if (vecchio != null)
                {
                    vecchio.Checked = false;
                }
            }
            else if (CheckedRadioButtonId == radio.Id)
            {
                CheckedRadioButtonId = NoId;
            }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context)
            : base(context)
        {
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context)
            : base(context)
        {
        }
    }

    /// <summary>Not called by the app's code: a container that layouts may use to scroll.</summary>
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context)
            : base(context)
        {
        }
    }
}
