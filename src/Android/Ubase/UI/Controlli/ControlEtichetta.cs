/*
 * Works like the date field but with a "nnnn.n.nn" mask. Dots are removed, the digits padded to
 * ten and split 4/1/2, and the cursor is stepped past a dot when typing and back before it after a
 * Del.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Text;

namespace TELVIDEX.Android.Ubase.UI.Controlli
{
	public class ControlEtichetta : EditText
	{
		/// <summary>
		/// Pad length. The mask itself is only nine characters long and holds seven digits.
		/// </summary>
		const int GROUP_SIZE = 10;
        private int max = GROUP_SIZE;
        public ControlEtichetta (global::Android.Content.Context context)
            : base(context)
        {
            SetRawInputType(InputTypes.ClassNumber | InputTypes.NumberFlagDecimal);

            bool updating = false;
            bool indietro = false;

            this.AfterTextChanged += (o, e) =>
            {
                // Setting Text inside the handler re-enters it, and this guard stops the
                // recursion.
                if (updating) { return; }
                updating = true;
                int selectionStart = this.SelectionStart;
                string text = this.Text;
                // Example: "12345" pads to "1234500000" and becomes "1234.5.00".
                text = text.Replace(".", "").PadRight(max, '0');
                text = text.Substring(0, 4) + "." +
                       text.Substring(4, 1) + "." +
                       text.Substring(5, 2);

                this.Text = text;

                // After a Del, a cursor left just past a dot (5 or 7) is moved in front of it.
                if (indietro == true)
                {
                    if (selectionStart == 5) selectionStart = 4;
                    if (selectionStart == 7) selectionStart = 6;
                }
                else
                {
                    // While typing, a cursor that reaches a dot (4 or 6) skips past it.
                    if (selectionStart == 4) selectionStart = 5;
                    if (selectionStart == 6) selectionStart = 7;
                }
                indietro = false;

                if (selectionStart > max)
                    selectionStart = max;

                if (selectionStart <= 0) selectionStart = 0;
                // Any exception from SetSelection is ignored, so the reformatted text stays even
                // when the cursor position cannot be applied.
                try
                {
                    SetSelection(selectionStart);
                }
                catch { }
                updating = false;
            };

            // Reassigning the text runs the handler once, so even an empty field shows the zero
            // mask "0000.0.00" from the start.
            Text = Text;

            this.KeyPress += (o, e) =>
            {
                e.Handled = false;
                indietro = (e.KeyCode == Keycode.Del);
            };
        }
	}
}
