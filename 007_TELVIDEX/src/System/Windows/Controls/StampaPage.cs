namespace System.Windows.Controls
{
	/// <summary>
	/// Empty class; it only makes the System.Windows.Controls namespace resolve.
	/// </summary>
	public class StampaPage
	{
	}
}
