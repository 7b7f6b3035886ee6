namespace BCD.net
{
    /// <summary>
    /// Bitmap
    /// </summary>
    public struct BmpFormat
    {
        /// <summary>
        /// <para>BITMAPFILEHEADER structure for image data</para>
        /// <para>A buffer can be temporarily used to allocate its memory.</para>
        /// <remarks>
        /// <para>You can easily use this pointer by casting BITMAPFILEHEADER structure.</para>
        /// <para>typedef struct tagBITMAPFILEHEADER {</para>
        /// <para>WORD bfType;</para>
        /// <para>DWORD bfSize;</para>
        /// <para>WORD bfReserved1;</para>
        /// <para>WORD bfReserved2;</para>
        /// <para>DWORD bfOffBits;</para>
        /// <para>} BITMAPFILEHEADER,</para>
        /// </remarks>
        /// </summary>
        public unsafe byte* pBitmapFileHeader;	// BITMAPFILEHEADER
        /// <summary>
        /// Byte count for the block pBitmapFileHeader points at; each pointer and its size are
        /// filled together when the struct is passed to BcdCreateDIBSection.
        /// </summary>
        public uint uBitmapFileHeaderSize;	// BITMAPFILEHEADER

        /// <summary>
        /// <para>BITMAPINFOHEADER structure for image data</para>
        /// <para>A buffer can be temporarily used to allocate its memory.</para>
        /// <remarks>
        /// <para>You can easily use this pointer by casting BITMAPINFOHEADER structure.</para>
        ///	<para>typedef struct tagBITMAPINFOHEADER{</para>
        ///	<para>DWORD biSize;</para>
        ///	<para>LONG biWidth;</para>
        ///	<para>LONG biHeight;</para>
        ///	<para>WORD biPlanes;</para>
        ///	<para>WORD biBitCount;</para>
        ///	<para>DWORD biCompression;</para>
        ///	<para>DWORD biSizeImage;</para>
        ///	<para>LONG biXPelsPerMeter;</para>
        ///	<para>LONG biYPelsPerMeter;</para>
        ///	<para>DWORD biClrUsed;</para>
        ///	<para>DWORD biClrImportant;</para>
        ///	<para>} BITMAPINFOHEADER,</para>
        /// </remarks>
        /// </summary>
        public unsafe byte* pBitmapInfoHeader;	// BITMAPINFOHEADER
        /// <summary>
        /// Copying this struct copies the pointers only, so every copy refers to the same native
        /// header.
        /// </summary>
        public uint uBitmapInfoHeaderSize;	// BITMAPINFOHEADER

        /// <summary>
        /// <para>RGBQUAD structure for image data</para>
        /// <para>A buffer can be temporarily used to allocate its memory.</para>
        /// <remarks>
        /// <para>You can easily use this pointer by casting RGBQUAD structure.</para>
        ///	<para>typedef struct tagRGBQUAD {</para>
        ///	<para>BYTE rgbBlue;</para>
        ///	<para>BYTE rgbGreen;</para>
        ///	<para>BYTE rgbRed;</para>
        ///	<para>BYTE rgbReserved;</para>
        ///	<para>} RGBQUAD;</para>
        /// </remarks>
        /// </summary>
        public unsafe byte* pRgbQuad;	// RGBQUAD
        /// <summary>
        /// Size of the palette block at pRgbQuad.
        /// </summary>
        public uint uRgbQuadSize;	// RGBQUAD

        /// <summary>
        /// Pointer of image data
        /// </summary>
        public unsafe byte* pImageData;
        /// <summary>
        /// Set by CaptureImage from the size the driver reports; ImageStreamRead leaves it
        /// unchanged.
        /// </summary>
        public uint uImageDataSize;
    }
}
