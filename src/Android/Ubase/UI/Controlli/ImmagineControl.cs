/*
 * Turns a domain object into a drawable resource id. The constructor picks a base image name and
 * an on or off flag from the object's type. GetIcona then lowercases the name, adds _gray when the
 * flag is off, and looks the drawable up in the app package. The result is read from idImmagine.
 */
namespace TELVIDEX.Android.Ubase.UI.Controlli
{
	using System;

	using global::Android.App;

	using TELVIDEX.Android.Managers;

	using TELVIDEX.Ubase.Entita;

	class ImmagineControl
	{
		#region Metodi

		private void GetIcona(Activity context, string img)
		{
			GetIcona(context, img, true);
		}

		private void GetIcona(Activity context, string img, bool acceso)
		{
			if (string.IsNullOrEmpty(img)) return;
			// For example, a Ricevente that is off gives ricevente_gray, looked up as
			// drawable/ricevente_gray.
			string immagine = img.ToLower() + (!acceso ? "_gray" : "");
			idImmagine = context.Resources.GetIdentifier("drawable/" + immagine, null, context.PackageName);
		}
		#endregion

		#region Proprietà

		/// <summary>
		/// Stays 0 when no name was chosen, for example for an unlisted type or for a cloud state
		/// when no cloud username is set.
		/// </summary>
		public int idImmagine { get; set; }

		#endregion

		#region Costruttori

		public ImmagineControl(Activity context, object oggetto)
		{
			var acceso = false;
			var img = string.Empty;

			if (oggetto is Ricevente)
			{
				acceso = (oggetto as Ricevente).IsAccesa;
				img = "ricevente";
			}

			if (oggetto is Centrale)
			{
				var c = (oggetto as Centrale);
				acceso = c.IsAccesa;
				img = "centrale";
				// Centrals get a picture by automation type; a type not listed here keeps the
				// generic centrale name set above.
				switch (c.Scheda.TipoAutomazione)
				{
					case TipoScheda.ATOS:
						img = "gate_doors";
						break;
					case TipoScheda.BACKY:
						img = "gate_sliding";
						break;
					case TipoScheda.BLINDER:
						img = "automatic_doors";
						break;
					case TipoScheda.GLIDER:
						img = "sliding_doors";
						break;
					case TipoScheda.MPC:
						img = "garage_sectional";
						break;
					case TipoScheda.OTOMATIK:
						img = "garage_over";
						break;
					case TipoScheda.PHOBOS:
						img = "parking";
						break;
					case TipoScheda.TULLY:
						img = "bollard";
						break;
					case TipoScheda.UNDEF:
						img = "centrale";
						break;
				}
			}

			if (oggetto is Scheda)
			{
				acceso = (oggetto as Scheda).IsAccesa;
				img = "scheda";
			}
			if (oggetto is Impianto)
			{
				acceso = (oggetto as Impianto).IsAcceso;
				img = "impianto";
			}
			if (oggetto is Telecomando)
			{
				var t = oggetto as Telecomando;
				img = "telecomando";
				acceso = true;
				if (t.IsNonCancellabile)
				{
					img = "telecomando_clone";
				}
			}
			if (oggetto is Sito)
			{
				acceso = (oggetto as Sito).IsAcceso;
				img = "sito";
			}
			if (oggetto is TipoConnettore)
			{
				var t = (TipoConnettore)oggetto;
				acceso = true;
				img = t.ToString();
			}

			// The enum name is appended and the result later lowercased, so these drawables are
			// looked up as cloud followed by the lowercase state name, never grey.
			if (oggetto is CloudStatoSync && !string.IsNullOrEmpty(ImpostazioniManager.Impostazioni.CloudUsername))
			{
				var cl = (CloudStatoSync)oggetto;
				acceso = true;
				img = "Cloud" + cl.ToString();
			}
			GetIcona(context, img, acceso);
		}
		#endregion
	}
}
