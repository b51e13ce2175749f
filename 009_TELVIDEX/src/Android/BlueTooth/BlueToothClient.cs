namespace TELVIDEX.Android.BlueTooth
{
	/// <summary>
	/// Client Bluetooth
	/// </summary>
	public class BlueToothClient
	{
		/// <summary>
		/// Closes the link to the U-Prog left open, at start and at exit.
		/// </summary>
		public static void Spegni()
		{
		}
	}
}
