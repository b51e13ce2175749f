/*
 * Builds a horizontally scrolling strip of tab buttons inside a placeholder layout and shows one
 * tab's view at a time. Tabs get sequential ids that double as button ids, which is how a button
 * click maps back to its tab in Select. Every Add or Remove rebuilds the strip and selects the
 * first button. Select hides all tab views, shows the chosen one, highlights its button, stores
 * the tab in ActiveTab and raises Click with the tab as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Telephony;
using Android.Util;

namespace TELVIDEX.Android.Ubase.UI.Controlli
{
    public class ControlTabContainer
    {
        /// <summary>
        /// The order of this list sets the button order and the id of the next tab.
        /// </summary>
        private List<ControlTabItem> tabs = new List<ControlTabItem>();
        private LinearLayout view;

        /// <summary>
        /// Raised after every selection, including the one each rebuild makes. The sender is the
        /// selected ControlTabItem.
        /// </summary>
        public event EventHandler Click;

        public ControlTabItem ActiveTab { get; set; }

        public ControlTabContainer(Activity context, int placeHolder)
        {
            // The strip sits in a HorizontalScrollView, so tabs that do not fit the width can be
            // scrolled into view.
            LinearLayout holder = context.FindViewById<LinearLayout>(placeHolder);

            view = new LinearLayout(context);
            view.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

            view.SetPadding(3, 3, 3, 0);

            HorizontalScrollView layout = new HorizontalScrollView(context);
            layout.LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layout.AddView(view);
            holder.AddView(layout);
           
        }

        /// <summary>
        /// Adds several tabs with a single rebuild at the end.
        /// </summary>
        public void Add(params ControlTabItem[] items)
        {
            foreach (ControlTabItem item in items)
            {
                item.Id = GetId();
                tabs.Add(item);
            }
          
            Refresh();
        }

        public void Add(ControlTabItem item)
        {
            item.Id = GetId();
            tabs.Add(item);
            Refresh();
        }

        /// <summary>
        /// The next id is the last tab's id plus one, or 0 for an empty list. Example: with ids 0,
        /// 1, 2, removing 2 means the next Add gets 2 again; removing 1 instead means the next Add
        /// gets 3.
        /// </summary>
        int GetId()
        {
            int result = 0;
            if (tabs.Count > 0)
            {
                result = tabs.Last().Id + 1;
            }
            return result;
        }

        /// <summary>
        /// The argument is a position in the list, not a tab Id.
        /// </summary>
        public void Remove(int indice)
        {
            Remove(tabs.ElementAt(indice));
        }

        public void Remove(ControlTabItem item)
        {
            tabs.Remove(item);
            Refresh();
        }

        private void Refresh()
        {
            if (view == null) return;

            // Only tabs with a visible view get a button, and a tab keeps the button it has:
            // Select hides the views of the tabs not chosen. Each rebuild then selects the first
            // button, which resets the active tab.
            var visibili = tabs.Where(x => x.Visible || view.FindViewById<View>(x.Id) != null).ToList();

            view.RemoveAllViews();

            foreach (var tab in visibili)
            {
                Button button = new Button(view.Context);

                button.SetPadding(15, 15, 15, 15);

                // This grey is replaced immediately, because the selection at the end of the
                // rebuild sets every button to white or transparent.
                button.SetBackgroundColor(global::Android.Graphics.Color.ParseColor("#D9D9D9"));

                button.SetMinWidth(100);

                // The button shares the tab id, and both item_Click and the highlight loop in
                // Select depend on that.
                button.Id = tab.Id;

                button.Text = tab.Text;

                button.SetSingleLine();
                button.Click += item_Click;

                LinearLayout.LayoutParams pars = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                pars.SetMargins(3, 3, 3, 0);

                button.LayoutParameters = pars;
                view.AddView(button);
            }

            item_Click(view.GetChildAt(0), null);
        }

        private void item_Click(object sender, EventArgs e)
        {
            // The Id read here is the tab id copied onto the button in Refresh.
            int id = (sender as Button).Id;
            Select(id);
        }

        public void Select(ControlTabItem tab)
        {
            Select(tab.Id);
        }

        public void Select(int id)
        {
            ControlTabItem itemSelected = tabs.FirstOrDefault(x => x.Id == id);

            // Every tab view is set to Gone, including tabs without a button, before the chosen
            // one is shown.
            foreach (var tab in tabs)
            {
                tab.View.Visibility = ViewStates.Gone;
            }

            itemSelected.View.Visibility = ViewStates.Visible;
            itemSelected.View.SetPadding(10, 20, 10, 10);

            // Only the button whose id matches turns white, and all others become transparent.
            for (int i = 0; i < view.ChildCount; i++)
            {
                View v = view.GetChildAt(i);
                if (v.Id == id)
                {
                    v.SetBackgroundColor(global::Android.Graphics.Color.ParseColor("#FFFFFF"));
                }
                else
                {
                    v.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
                }

            }

            RaiseClick(itemSelected);
        }        

        private void RaiseClick(ControlTabItem item)
        {
            ActiveTab = item;
            if (Click != null)
                Click(item, null);
        }


    }
}
