/*
 * Adds a single toggle button to a horizontal placeholder layout; the button switches between an
 * edit icon and a confirm icon. The button's Tag holds the current mode text, and IsEdit tracks
 * the same state. Every click flips both and then raises Click. Edit sets the state from code by
 * first setting the opposite state and then reusing the click handler.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using TELVIDEX.Ubase.Traduzioni;

namespace TELVIDEX.Android.Ubase.UI.Controlli
{
    public class ControlEditButton
    {
        Button btn;
        Drawable iconaEdit;
        Drawable iconaConferma;
        LinearLayout view;

        public event EventHandler Click;

        public ControlEditButton(Activity context, int placeHolder)
            : this(context.FindViewById<LinearLayout>(placeHolder))
        { }

        public ControlEditButton(LinearLayout place)
        {
            view = place;
            // The placeholder is forced to horizontal and full width, whatever its layout
            // declares.
            view.Orientation = Orientation.Horizontal;
            view.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent);
            iconaEdit = view.Context.Resources.GetDrawable(Resource.Drawable.icona_edit_small);
            iconaConferma = view.Context.Resources.GetDrawable(Resource.Drawable.icona_conferma);

            btn = new Button(view.Context);

            btn.Tag = Testi.Modifica;
            btn.SetCompoundDrawablesWithIntrinsicBounds(iconaEdit, null, null, null);
            btn.SetSingleLine(true);
            btn.Click += new EventHandler(btn_Click);
            view.AddView(btn);
        }

        void btn_Click(object sender, EventArgs e)
        {
            // Tag equal to Testi.Modifica means the edit icon is showing; a click moves to
            // Conferma with the confirm icon, and the next click moves back.
            if (btn.Tag.ToString() == Testi.Modifica)
            {
                btn.Tag = Testi.Conferma;
                btn.SetCompoundDrawablesWithIntrinsicBounds(iconaConferma, null, null, null);
            }
            else
            {
                btn.Tag = Testi.Modifica;
                btn.SetCompoundDrawablesWithIntrinsicBounds(iconaEdit, null, null, null);
            }

            IsEdit = !IsEdit;
            btn.RefreshDrawableState();

            if (Click != null)
                Click(this, null);
        }

        public bool IsEdit { get; private set; }

        public void Enabled(bool siNo)
        {
            btn.Enabled = siNo;
        }

        /// <summary>
        /// Example for Edit(true): IsEdit becomes false and Tag becomes Modifica. btn_Click then
        /// flips these to IsEdit true, Tag Conferma and the confirm icon, and raises Click just as
        /// a user tap would.
        /// </summary>
        public void Edit(bool siNo)
        {
            IsEdit = !siNo;

            if (siNo)
                btn.Tag = Testi.Modifica;
            else
                btn.Tag = Testi.Conferma;

             btn_Click(null,null);
        }

        /// <summary>
        /// Hiding uses Gone, so the placeholder takes no space in the layout.
        /// </summary>
        public bool Visible
        {
            get { return view.Visibility == ViewStates.Visible; }
            set
            {
                if (value)
                    view.Visibility = ViewStates.Visible;
                else
                    view.Visibility = ViewStates.Gone;
            }
        }
    }
}
