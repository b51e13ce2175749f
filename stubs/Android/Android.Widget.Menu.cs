// Stand-in of Mono.Android's Android.Widget namespace (popup menus and toasts): a menu's items
// come from Resources/menu/<name>.xml; a toast prints a line.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public class PopupMenu : Java.Lang.Object
    {
        readonly Context context;
        readonly MenuVoci menu = new MenuVoci();

        /// <summary>
        /// The anchor is not kept; Android shows the popup next to it.
        /// </summary>
        public PopupMenu(Context context, View anchor)
        {
            this.context = context;
        }

        public IMenu Menu
        {
            get { return menu; }
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public event EventHandler<DismissEventArgs> DismissEvent;

        internal Context Contesto
        {
            get { return context; }
        }

        /// <summary>Adds the items of the menu resource: each &lt;item&gt; with its id and title.</summary>
        public void Inflate(int menuRes)
        {
            foreach (var voce in Android.Content.Res.Pacchetto.Di(context).Menu(menuRes))
            {
                menu.Voci.Add(voce);
            }
        }

        public void Show()
        {
            Ui.MostraMenu(this);
        }

        public void Dismiss()
        {
            if (!Ui.ChiudiMenu(this))
            {
                return;
            }
            var handler = DismissEvent;
            if (handler != null)
            {
                handler(this, new DismissEventArgs(this));
            }
        }

        /// <summary>The items shown: the visible ones.</summary>
        internal List<IMenuItem> Visibili()
        {
            return menu.Voci.Where(v => v.IsVisible).Cast<IMenuItem>().ToList();
        }

        /// <summary>A tap on a shown item: MenuItemClick, then the menu closes.</summary>
        internal bool Clicca(int itemId)
        {
            var voce = Visibili().FirstOrDefault(v => v.ItemId == itemId);
            if (voce == null)
            {
                return false;
            }
            var handler = MenuItemClick;
            if (handler != null)
            {
                handler(this, new MenuItemClickEventArgs(true, voce));
            }
            Dismiss();
            return true;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; private set; }
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu)
            {
                Menu = menu;
            }

            public PopupMenu Menu { get; private set; }
        }
    }

    internal sealed class MenuVoci : Java.Lang.Object, IMenu
    {
        internal readonly List<VoceMenu> Voci = new List<VoceMenu>();

        public IMenuItem FindItem(int id)
        {
            return Voci.FirstOrDefault(v => v.ItemId == id);
        }
    }

    internal sealed class VoceMenu : Java.Lang.Object, IMenuItem
    {
        Java.Lang.ICharSequence titolo;
        bool visibile = true;

        internal VoceMenu(int id, string titolo)
        {
            ItemId = id;
            this.titolo = new Java.Lang.String(titolo);
        }

        public int ItemId { get; private set; }

        public Java.Lang.ICharSequence TitleFormatted
        {
            get { return titolo; }
        }

        public bool IsVisible
        {
            get { return visibile; }
        }

        public IMenuItem SetTitle(Java.Lang.ICharSequence title)
        {
            titolo = title;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            visibile = visible;
            return this;
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        readonly string testo;

        Toast(string testo)
        {
            this.testo = testo;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            // The context and duration are dropped here; Android keeps the toast on screen for a
            // short or long time by ToastLength.
            return new Toast(text);
        }

        /// <summary>Prints the text on a line of its own, and keeps it for the host's screen.</summary>
        public void Show()
        {
            Ui.Toast(testo);
        }
    }
}
