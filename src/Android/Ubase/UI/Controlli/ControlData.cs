/*
 * Formats a numeric field as a "dd/mm/yyyy" mask on every text change: slashes are stripped, the
 * digits padded with zeros and cut again into groups of 2, 2 and 4. The key handler and the text
 * handler share two local flags, so the cursor hops over a slash while typing but not while
 * deleting.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Telephony;
using Android.Text;


namespace TELVIDEX.Android.Ubase.UI.Controlli
{
    public class ControlData : EditText
    {
        /// <summary>
        /// Pad length. It equals the 10 characters of the formatted mask, so it also caps the
        /// cursor position.
        /// </summary>
        const int GROUP_SIZE = 10;
        private int max = GROUP_SIZE;

        public ControlData(global::Android.Content.Context context) : base(context)
        {
            SetRawInputType(InputTypes.ClassNumber | InputTypes.NumberFlagDecimal);

            bool updating = false;
            bool indietro = false;

            this.AfterTextChanged += (o, e) =>
            {
                // Assigning Text below fires this handler again, and the flag makes that nested
                // call return at once.
                if (updating) { return; }
                updating = true;
                int selectionStart = this.SelectionStart;
                string text = this.Text;
                // Example: "1" becomes "1000000000" and then "10/00/0000". Digits past the eighth
                // are dropped.
                text = text.Replace("/", "").PadRight(max, '0');
                text = text.Substring(0, 2) + "/" +
                       text.Substring(2, 2) + "/" +
                       text.Substring(4, 4);

                this.Text = text;

                if (indietro == false)
                {
                    // Typing the second day digit leaves the cursor at 2, in front of the slash,
                    // so it is moved to 3 and the next digit lands in the month.
                    if (selectionStart == 2) selectionStart = 3;
                    if (selectionStart == 5) selectionStart = 6;
                }

                // The flag is cleared after each use, so a Del affects only the change that
                // follows it.
                indietro = false;
                if (selectionStart > max)
                    selectionStart = max;

                if (selectionStart <= 0) selectionStart = 0;
                SetSelection(selectionStart);
                updating = false;
            };
            
            this.KeyPress += (o, e) =>
            {
                e.Handled = false;
                // Del sets the flag and any other key clears it. Handled stays false so the key
                // still reaches the EditText.
                indietro = (e.KeyCode == Keycode.Del);
            };
            
        }
    }
}
