namespace BCD.net
{
	/// <summary>
	/// Image preview size
	/// </summary>
	public enum PREVIEW_SIZE
	{
		/// <summary>
		/// Preview is half the capture size each way: 376×240 against 752×480.
		/// </summary>
		PREVIEW_SOURCE_WIDTH = 376,		// Preview width
		PREVIEW_SOURCE_HEIGHT = 240,	// Preview height
		IMAGE_WIDTH = 752,	// Capture width
		IMAGE_HEIGHT = 480	// Capture height
	}
}
