namespace BCD.net
{
	/// <summary>
	/// Scanner Event Handler.
	/// </summary>
	public delegate void ScannerEventHandler(string data, uint nLen, int barType, int err);
}
