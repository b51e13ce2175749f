namespace System.Windows.Controls
{
	/// <summary>
	/// Empty class; it only makes the System.Windows.Controls namespace resolve.
	/// </summary>
	public class StampaPage
	{
		/// <summary>
		/// The app has no print page: the print commands that call this are bound to no view.
		/// </summary>
		public static void Mostra(TELVIDEX.Ubase.Entita.TipoOggetto tipo)
		{
		}
	}
}
