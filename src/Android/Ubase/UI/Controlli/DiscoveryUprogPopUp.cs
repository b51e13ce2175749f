/*
 * Shows a dialog listing the U-Prog units from the view model as radio buttons, each labelled with
 * its name and URI. OK raises EventoOk with the checked button, and Cancel raises EventoCancel.
 * The dialog opens from the constructor.
 */
namespace TELVIDEX.Android.Ubase.UI.Controlli
{
	using System;

	using global::Android.App;
	using global::Android.Content.PM;
	using global::Android.OS;
	using global::Android.Runtime;
	using global::Android.Views;
	using global::Android.Widget;

	using TELVIDEX.Ubase.Entita;
	using TELVIDEX.Andorid.Ubase.UI.ViewModel;
	using TELVIDEX.Ubase.Utility;

	public class DiscoveryUprogPopUp : Activity
	{
		#region Properties

		public Dialog Dialog { get; set; }

		#endregion

		public event EventHandler EventoOk;
		public event EventHandler EventoCancel;

		#region Costruttori

		public DiscoveryUprogPopUp(Activity context, UProgViewModel elencoUprog)
		{
			this.Dialog = new Dialog(context);
			this.Dialog.SetContentView(Resource.Layout.TemplateAddPopUp);
			this.Dialog.SetCancelable(true);
			RadioGroup riceventegroup = this.Dialog.FindViewById<RadioGroup>(Resource.Id.Radiogoup);
			Button buttonOk = this.Dialog.FindViewById<Button>(Resource.Id.buttonOk);
			Button buttonCancel = this.Dialog.FindViewById<Button>(Resource.Id.buttonCancel);
			TextView text = this.Dialog.FindViewById<TextView>(Resource.Id.text1);
			ImageView img = this.Dialog.FindViewById<ImageView>(Resource.Id.image);
			img.SetImageResource(context.Resources.GetIdentifier("drawable/Uprog", null, context.PackageName));
			this.Dialog.SetTitle(Costanti.NomeApplicazione + ": " + context.GetString(Resource.String.MainMenu_uProg));
			text.Text = "\n\t" + context.GetString(Resource.String.MainMenu_uProg) + " U-Prog";
			RadioButton rb;
			foreach (var v in elencoUprog.Items)
			{
				rb = new RadioButton(this.Dialog.Context);
				rb.SetText(v.Nome, TextView.BufferType.Normal);
				// Tag carries the unit's Uri, which a handler reads to know which unit was chosen;
				// the label puts the URI on a second line.
				rb.Tag = v.Uri;
				rb.Text = v.Nome + " \t\n " + v.Uri;
				rb.SetTextColor(global::Android.Graphics.Color.Black);
				riceventegroup.AddView(rb);
				riceventegroup.Visibility = ViewStates.Visible;
			}
			buttonCancel.Click += CancelButton_Click;
			this.Dialog.Show();
			buttonOk.Click += (object o, EventArgs e) =>
			{
				int selectedId = riceventegroup.CheckedRadioButtonId;
				RadioButton ricevente = this.Dialog.FindViewById<RadioButton>(selectedId);
				// Unlike the add-receiver dialog, OK fires even with nothing checked, so the
				// handler can receive a null sender; the dialog closes only when EventoOk has a
				// handler.
				if (EventoOk != null)
				{
					EventoOk(ricevente, null);
					this.Dialog.Cancel();
				}
			};
		}
		private void CancelButton_Click(object sender, EventArgs e)
		{
			// When EventoCancel has a handler the dialog stays open, and that handler must close
			// it.
			if (this.EventoCancel != null)
				this.EventoCancel(this, null);
			else
				this.Dialog.Cancel();
		}
		#endregion
	}
}
