/*
 * Builds and shows a dialog for adding a receiver. It offers one radio button per type in
 * EElinkManager.Tipologie, an OK button that raises EventoOk with the chosen button, and a Cancel
 * button. The dialog is shown from the constructor. Handlers can be attached after construction,
 * since the events are raised only on clicks.
 */
namespace TELVIDEX.Android.Ubase.UI.Controlli 
{
	using global::Android.App;
	using global::Android.Content.PM;
	using global::Android.OS;
	using global::Android.Runtime;
	using global::Android.Views;
	using global::Android.Widget;
	using System;
	using TELVIDEX.Ubase.Utility;
	using TELVIDEX.Ubase.Manager;

	public class AddriceventePopUp : Activity
	{
		#region Properties

		public Dialog Dialog { get; set; }

		#endregion

		public event EventHandler EventoOk;
		public event EventHandler EventoCancel;

		#region Costruttori

		public AddriceventePopUp(Activity context)
		{
			this.Dialog = new Dialog(context);
			this.Dialog.SetContentView(Resource.Layout.TemplateAddPopUp);
			// Being cancelable lets the back key close the dialog without raising either event.
			this.Dialog.SetCancelable(true);
			RadioGroup riceventegroup = this.Dialog.FindViewById<RadioGroup>(Resource.Id.Radiogoup);
			Button buttonOk = this.Dialog.FindViewById<Button>(Resource.Id.buttonOk);
			Button buttonCancel = this.Dialog.FindViewById<Button>(Resource.Id.buttonCancel);
			TextView text = this.Dialog.FindViewById<TextView>(Resource.Id.text1);
			ImageView img = this.Dialog.FindViewById<ImageView>(Resource.Id.image);
			img.SetImageResource(context.Resources.GetIdentifier("drawable/ricevente_gray", null, context.PackageName));
			this.Dialog.SetTitle(Costanti.NomeApplicazione + ": " + context.GetString(Resource.String.Telecomandi_menuAggiungi));
			text.Text = "\n\t" + context.GetString(Resource.String.Telecomandi_aggiungiRi);
			RadioButton rb;
			int index = 0;
			foreach (var v in EElinkManager.Tipologie)
			{
				rb = new RadioButton(this.Dialog.Context);
				rb.SetText(v.Nome, TextView.BufferType.Normal);
				// Tag holds the type's index in Tipologie, so a handler can map the checked button
				// back to its type; for example, the third type gets 2.
				rb.Tag = index;
				index++;
				rb.Text = v.Nome;
				rb.SetTextColor(global::Android.Graphics.Color.Black);
				riceventegroup.AddView(rb);
				riceventegroup.Visibility = ViewStates.Visible;
			}
			buttonCancel.Click += CancelButton_Click;
			this.Dialog.Show();
			buttonOk.Click += (object o, EventArgs e) =>
			{
				int selectedId = riceventegroup.CheckedRadioButtonId;
				// With nothing checked, CheckedRadioButtonId is -1 and no button is found: OK then
				// leaves the dialog open until a type is chosen.
				RadioButton ricevente = this.Dialog.FindViewById<RadioButton>(selectedId);
				if (EventoOk != null && ricevente != null)
				{
					EventoOk(ricevente, null);
					this.Dialog.Cancel();
				}
			};
		}
		/// <summary>
		/// When EventoCancel has a handler the dialog is left open, so that handler must close it
		/// through Dialog.
		/// </summary>
		private void CancelButton_Click(object sender, EventArgs e)
		{
			if (this.EventoCancel != null)
				this.EventoCancel(this, null);
			else
				this.Dialog.Cancel();
		}
		#endregion
	}
}
