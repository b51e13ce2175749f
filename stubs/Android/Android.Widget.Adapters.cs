// Stand-in of Mono.Android's Android.Widget namespace (adapters, lists, spinners): a list holds
// the rows that its adapter gives, a spinner its selection; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        /// <summary>What a DataSetObserver hears: the lists and spinners that show this adapter.</summary>
        internal event Action Cambiato;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual void NotifyDataSetChanged()
        {
            var handler = Cambiato;
            if (handler != null)
            {
                handler();
            }
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        /// <summary>The item, in a Java.Lang.Object whose ToString() is the item's.</summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return Java.Lang.Object.Avvolgi(this[position]);
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        int selezione = InvalidPosition;
        bool impaginazioneAttesa;

        protected AdapterView(Context context)
            : base(context)
        {
        }

        internal abstract IAdapter AdapterGrezzo { get; }

        public int Count
        {
            get
            {
                var adapter = AdapterGrezzo;
                return adapter == null ? 0 : adapter.Count;
            }
        }

        public int SelectedItemPosition
        {
            get { return selezione; }
        }

        public Java.Lang.Object SelectedItem
        {
            get { return selezione >= 0 && selezione < Count ? GetItemAtPosition(selezione) : null; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public Java.Lang.Object GetItemAtPosition(int position)
        {
            var adapter = AdapterGrezzo;
            return adapter == null || position < 0 ? null : adapter.GetItem(position);
        }

        public virtual void SetSelection(int position)
        {
            selezione = position;
        }

        /// <summary>A tap on a row: ItemClick, with this view as the sender.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            var handler = ItemClick;
            if (handler == null)
            {
                return false;
            }
            handler(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        /// <summary>A long press on a row: ItemLongClick, with this view as the sender; false when nobody handles it.</summary>
        internal bool PremiAlungo(View view, int position, long id)
        {
            var handler = ItemLongClick;
            if (handler == null)
            {
                return false;
            }
            var args = new ItemLongClickEventArgs(true, this, view, position, id);
            handler(this, args);
            return args.Handled;
        }

        internal void ImpostaSelezione(int posizione)
        {
            selezione = posizione;
        }

        internal void SegnalaSelezione(View view, int posizione)
        {
            var handler = ItemSelected;
            if (handler != null)
            {
                handler(this, new ItemSelectedEventArgs(this, view, posizione, AdapterGrezzo.GetItemId(posizione)));
            }
        }

        /// <summary>As requestLayout(): the next layout pass runs on the UI thread after the current work.</summary>
        internal void RichiediImpaginazione()
        {
            lock (this)
            {
                if (impaginazioneAttesa)
                {
                    return;
                }
                impaginazioneAttesa = true;
            }
            Ui.Posta(() =>
            {
                lock (this)
                {
                    impaginazioneAttesa = false;
                }
                Impagina();
            });
        }

        internal abstract void Impagina();

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id)
            {
                Handled = handled;
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public bool Handled { get; set; }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;

        protected AdapterView(Context context)
            : base(context)
        {
        }

        /// <summary>Setting an adapter, or a change that it notifies, lays the view out again.</summary>
        public virtual T Adapter
        {
            get { return adapter; }
            set
            {
                var vecchio = adapter as BaseAdapter;
                if (vecchio != null)
                {
                    vecchio.Cambiato -= DatiCambiati;
                }
                adapter = value;
                var nuovo = adapter as BaseAdapter;
                if (nuovo != null)
                {
                    nuovo.Cambiato += DatiCambiati;
                }
                AdapterImpostato();
                RichiediImpaginazione();
            }
        }

        internal override IAdapter AdapterGrezzo
        {
            get { return adapter; }
        }

        internal virtual void AdapterImpostato()
        {
        }

        internal virtual void DatiCambiati()
        {
            RichiediImpaginazione();
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context)
            : base(context)
        {
        }
    }

    /// <summary>Its children are the rows, one for each item, made by the adapter's GetView in the layout pass.</summary>
    public class ListView : AbsListView
    {
        public ListView(Context context)
            : base(context)
        {
        }

        public int DividerHeight
        {
            // Always 1 here and read-only; on Android it follows the theme's divider and can be
            // set.
            get { return 1; }
        }

        /// <summary>Each row is rebuilt through GetView, given back the view it had as convertView.</summary>
        internal override void Impagina()
        {
            var adapter = Adapter;
            var vecchie = Figli();
            var righe = new List<View>();
            var conta = adapter == null ? 0 : adapter.Count;
            // Builds a row for every item; Android's ListView calls GetView only for the rows on
            // screen.
            for (int i = 0; i < conta; i++)
            {
                // The old row at the same index is reused whatever its type; Android passes a view
                // as convertView only for an item of the same view type.
                var convertView = i < vecchie.Count ? vecchie[i] : null;
                righe.Add(adapter.GetView(i, convertView, this));
            }
            SostituisciFigli(righe);
        }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        int notificata = InvalidPosition;

        protected AbsSpinner(Context context)
            : base(context)
        {
        }

        /// <summary>The selection moves at once; ItemSelected follows in the layout pass, when it differs from the last one reported.</summary>
        public override void SetSelection(int position)
        {
            base.SetSelection(position);
            RichiediImpaginazione();
        }

        internal override void AdapterImpostato()
        {
            notificata = InvalidPosition;
            ImpostaSelezione(Count > 0 ? 0 : InvalidPosition);
        }

        internal override void DatiCambiati()
        {
            if (SelectedItemPosition >= Count)
            {
                ImpostaSelezione(Count - 1);
            }
            else if (SelectedItemPosition < 0 && Count > 0)
            {
                ImpostaSelezione(0);
            }
            base.DatiCambiati();
        }

        internal override void Impagina()
        {
            var posizione = SelectedItemPosition;
            // A selection that becomes InvalidPosition is not reported here; Android then raises
            // NothingSelected, which this stub has no event for.
            if (posizione == notificata || posizione < 0 || posizione >= Count)
            {
                return;
            }
            notificata = posizione;
            // The view is null here; on Android ItemSelected carries the spinner's selected view.
            SegnalaSelezione(null, posizione);
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context)
            : base(context)
        {
        }

        public string Prompt { get; set; }
    }
}
