using System;
using System.Runtime.InteropServices;
using System.Drawing;
using Microsoft.WindowsCE.Forms;

namespace BCD.net
{
	/// <summary>
	/// Scanner class.
	/// </summary>
	public class CBScanner : System.ComponentModel.Component
	{
		#region
		//
		// Win32 API functions from BCDCore.dll.
		//
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static IntPtr BcdOpen();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdClose();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdEnable(bool bEnable);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdSetHWND(IntPtr hWnd);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdIsEnabled();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdTrigTurnOn(bool bTurnOn);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdSetTrigTimeout(uint dwMiliseconds);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdSetResultType(uint dwType);
		/// <summary>
		/// Returns a zero-terminated string that callers walk char by char; the other char* imports
		/// are read the same way.
		/// </summary>
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static unsafe char* BcdGetString();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static uint BcdGetLength();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static Int32 BcdGetBarType();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static unsafe char* BcdGetBarTypeString(uint nBarType);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdEnableBeep(bool bBeep);
		/// <summary>
		/// The entry point is bound by this exact name, so it must stay spelt as the DLL exports
		/// it.
		/// </summary>
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdEanbleAutoScan(bool bAutoScan);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdEnableVibrator(bool bVibrate);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdEnableID(bool bBarID);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdSetSuccessSound(string strSFileName);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdSetFailSound(string strFFileName);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static unsafe char* BcdGetModelName();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static unsafe char* BcdGetModelSerialNumber();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdEnableBarcode(Int32 nBarType, bool bEnable);
		/// <summary>
		/// Fills *pBmp, which callers pass uninitialised, and returns the section handle.
		/// </summary>
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static unsafe IntPtr BcdCreateDIBSection(BmpFormat* pBmp, Int32 width, Int32 height);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdDestroyDIBSection(IntPtr hBitmap);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static unsafe bool BcdGetCaptureImage(byte* pImageBuffer, uint* pImageSize);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdSetAutoScanInterval(uint dwInterval);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdSetScanImageMode(Int32 nMode);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdAimerOn(bool enable);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdIlluminationOn(bool enable);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdSetScanLightsMode(Int32 mode);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdImageStreamInit();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdImageStreamStart();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdImageStreamStop();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static unsafe bool BcdImageStreamRead(byte* pImageBuffer, uint* pImageSize);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static void BcdTriggerEnable(bool bTrigger);
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdIsTriggerEnabled();
		[DllImport("BCDCore.dll", SetLastError = true)]
		internal extern static bool BcdEnableALLBarcode(bool bEnable);
		#endregion

		#region
		/// <summary>
		/// Scanner Event Handler.
		/// </summary>
		public event ScannerEventHandler OnScanned;
		#endregion

		#region Import Class
		/// <summary>
		/// Hidden window whose handle is given to the driver; it turns WM_SCANNED into OnScanned on
		/// the thread that created the CBScanner.
		/// </summary>
		internal class CScanMsgWnd : MessageWindow
		{
			private CBScanner _scanclass;

			public CScanMsgWnd(CBScanner scannerClass)
			{
				_scanclass = scannerClass;
			}

			// Simple WndProc but captures our given constants
			  protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
			  {
					switch (m.Msg)
					{
						case CBScanner.WM_SCANNED: // SCAN Data ready event
							// LParam carries the scan error code; it is stored before the handler
							// runs because CallScanMsgEventHandle passes err to subscribers.
							_scanclass.err = m.LParam.ToInt32();
							_scanclass.CallScanMsgEventHandle();
							break;
						default:
							break;
					}
					// Every message, WM_SCANNED included, still reaches the base handler.
					base.WndProc (ref m);
			  }
		}
		#endregion

		#region Public Class Member Variable
		internal const Int32				WM_USER = 0x0400;
		/// <summary>
		/// 0x0400 + 555 = 0x062B (1579); WndProc matches only this value, so the driver's scan
		/// message must use it.
		/// </summary>
		internal const Int32				WM_SCANNED	= (WM_USER + 555);
		#endregion

		#region Private Member Variable
		internal CScanMsgWnd				scanMsgWnd;
		internal int						err;
		#endregion

		#region Scan class functions
		/// <summary>
		/// Scanner class constructor.
		/// </summary>
		public CBScanner()
		{
			try
			{
				Close();
				scanMsgWnd.Dispose();
			}
			catch (Exception)
			{
			}

			// Create message window.
			scanMsgWnd = new CScanMsgWnd(this);
			// BcdSetHWND has to follow the creation of scanMsgWnd, since it passes that window's
			// Hwnd.
			BcdOpen();
			BcdSetResultType(0);	// 0 : Hex
			BcdSetHWND(scanMsgWnd.Hwnd);
			BcdSetScanImageMode(0);	// for no use of preview image.
		}

		/// <summary>
		/// Scanner class destructor.
		/// </summary>
		~CBScanner()
		{
		}

		/// <summary>
		/// Release SCAN SDK's resoures.
		/// </summary>
		public void Close()
		{
			BcdSetScanImageMode(0);	// for no use of preview image.
			// Both handles are IntPtr.Zero if SetImageBitmap never ran or an earlier Close released
			// them; they are reset so that nothing frees them twice.
			BcdDestroyDIBSection(_hBitmapPreview);
			BcdDestroyDIBSection(_hBitmapCapture);
			_hBitmapPreview = _hBitmapCapture = IntPtr.Zero;
			BcdClose();
			scanMsgWnd.Dispose();
		}

		/// <summary>
		/// Event handle function of a scanner's message coming.
		/// </summary>
		public unsafe void CallScanMsgEventHandle()
		{
            // The text is copied into a managed string before the event fires; copying stops at
            // the first zero char, which is left out.
            char* pScanText = BcdGetString();
            string scanText = "";
            while (*pScanText != 0)
            {
                scanText += *pScanText++;
            };

            // With no subscriber the text is still read but nothing is reported.
            if (OnScanned != null)
            {
                // Length, type and err come straight from the driver and the message; the length
                // is not derived from scanText.
                this.OnScanned(scanText, BcdGetLength(), BcdGetBarType(), err);
            }
		}

		/// <summary>
		/// Enables or disables CodeBox SDK.
		/// </summary>
		/// <param name="bEnable"></param>
		public void Enable(bool bEnable)
		{
			BcdEnable(bEnable);
		}

		/// <summary>
		/// Registers window handle to which the SDK sends message.
		/// </summary>
		/// <param name="hWnd"></param>
		public void SetHWnd(IntPtr hWnd)
		{
			// Registering another window sends scan messages there instead of scanMsgWnd, so
			// OnScanned stops firing.
			BcdSetHWND(hWnd);
		}

		/// <summary>
		/// Sets a time out to scan(100 ~ 10000 ms).
		/// </summary>
		/// <param name="uTimeOut"></param>
		public void SetScanTimeOut(uint uTimeOut)
		{
			// The value goes to the driver as given; nothing here holds it to 100–10000 ms.
			BcdSetTrigTimeout(uTimeOut);
		}

		/// <summary>
		/// Triggers scan by a command.
		/// </summary>
		/// <param name="bTurnOn"></param>
		public void TriggerTurnOn(bool bTurnOn)
		{
			BcdTrigTurnOn(bTurnOn);
		}

		/// <summary>
		/// Enable beep whether or not.
		/// </summary>
		/// <param name="bEnable"></param>
		public void EnableBeep(bool bEnable)
		{
			BcdEnableBeep(bEnable);
		}

		/// <summary>
		/// Enable automatic scan.
		/// </summary>
		/// <param name="bEnable"></param>
		public void EnableAutoScan(bool bEnable)
		{
			BcdEanbleAutoScan(bEnable);
		}

		/// <summary>
		/// Gets barcode type string.
		/// </summary>
		/// <param name="nBarType"></param>
		/// <returns></returns>
		public unsafe string GetBarTypeString(uint nBarType)
		{
            char* pBarTypeString = BcdGetBarTypeString(nBarType);
            string barStr = "";
            while (*pBarTypeString != 0)
            {
                barStr += *pBarTypeString++;
            };

            return barStr;
		}

		#region
		/// <summary>
		/// Enables or disables vibration module.
		/// </summary>
		/// <param name="enable"></param>
		public void EnableVibrator(bool enable)
		{
			BcdEnableVibrator(enable);
		}

		/// <summary>
		/// Set barcode id with prefix and postfix character.
		/// </summary>
		/// <param name="bBarID"></param>
		public void EnableID(bool bBarID)
		{
			BcdEnableID(bBarID);
		}

		/// <summary>
		/// Sets wav file to play when reading barcode successfully.
		/// </summary>
		/// <param name="strSFileName"></param>
		public void SetSuccessSound(string strSFileName)
		{
			BcdSetSuccessSound(strSFileName);
		}

		/// <summary>
		/// Sets wav file to play when fail to read barcode.
		/// </summary>
		/// <param name="strFFileName"></param>
		public void SetFailSound(string strFFileName)
		{
			BcdSetFailSound(strFFileName);
		}

		/// <summary>
		/// Gets scanner model name.
		/// </summary>
		/// <returns></returns>
		public unsafe string GetModelName()
		{
            char* pModelName = BcdGetModelName();
            string modelName = "";
            while (*pModelName != 0)
            {
                modelName += *pModelName++;
            };

			return modelName;
		}

		/// <summary>
		/// Gets scanner serial number.
		/// </summary>
		/// <returns></returns>
		public unsafe string GetModelSerialNumber()
		{
            char* pModelSerialNumber = BcdGetModelSerialNumber();
            string modelSerialNumber = "";
            while (*pModelSerialNumber != 0)
            {
                modelSerialNumber += *pModelSerialNumber++;
            };

			return modelSerialNumber;
		}

		/// <summary>
		/// Enables or disables such barcode type as barTypes.
		/// </summary>
		/// <param name="nBarType"></param>
		/// <param name="bEnable"></param>
		public void EnableBarcode(Int32 nBarType, bool bEnable)
		{
			BcdEnableBarcode(nBarType, bEnable);
		}

		/// <summary>
		/// Capture image.
		/// </summary>
		/// <returns></returns>
		public unsafe bool CaptureImage()
		{
			uint uImageSize;
			// Writes into the capture buffer from SetImageBitmap; before that call pImageData is
			// null. The size is stored even when bRet is false.
			bool bRet = BcdGetCaptureImage(_bmpCapture.pImageData, &uImageSize);

			_bmpCapture.uImageDataSize = uImageSize;
			return bRet;
		}

		/// <summary>
		/// Sets automatic scan interval(100 ~ 10000 ms).
		/// </summary>
		/// <param name="dwInterval"></param>
		public void SetAutoScanInterval(uint dwInterval)
		{
			// Passed through as given, like SetScanTimeOut; no range check here.
			BcdSetAutoScanInterval(dwInterval);
		}

		/// <summary>
		/// Sets image read mode.
		/// </summary>
		/// <param name="nMode"></param>
		public void SetScanImageMode(Int32 nMode)
		{
			BcdSetScanImageMode(nMode);
		}

		/// <summary>
		/// Turns aimer led on or off.
		/// </summary>
		/// <param name="enable"></param>
		/// <returns></returns>
		public bool AimerOn(bool enable)
		{
			return BcdAimerOn(enable);
		}

		/// <summary>
		/// Turns illumination led on or off.
		/// </summary>
		/// <param name="enable"></param>
		/// <returns></returns>
		public bool IlluminationOn(bool enable)
		{
			return BcdIlluminationOn(enable);
		}

		/// <summary>
		/// Sets scan lights mode.
		/// 0 : no scan light
		/// 1 : aimer led only
		/// 2 : illumination led only
		/// 3 : aimer & illumination
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		public bool SetScanLightsMode(Int32 mode)
		{
			return BcdSetScanLightsMode(mode);
		}

		/// <summary>
		/// Inits image streaming mode.
		/// </summary>
		public void ImageStreamInit()
		{
			BcdImageStreamInit();
		}

		/// <summary>
		/// Starts image streaming.
		/// </summary>
		/// <returns></returns>
		public bool ImageStreamStart()
		{
			return BcdImageStreamStart();
		}

		/// <summary>
		/// Stops image streaming
		/// </summary>
		/// <returns></returns>
		public bool ImageStreamStop()
		{
			return BcdImageStreamStop();
		}

		/// <summary>
		/// Reads image streaming.
		/// </summary>
		/// <returns></returns>
		public unsafe bool ImageStreamRead()
		{
			uint uImageSize;
			// Fills the preview buffer set up by SetImageBitmap; the reported size is dropped.
			return BcdImageStreamRead(_bmpPreview.pImageData, &uImageSize);
		}

		private BmpFormat _bmpPreview;
		private IntPtr _hBitmapPreview;
		private BmpFormat _bmpCapture;
		private IntPtr _hBitmapCapture;

		/// <summary>
		/// Sets bitmap header and buffer for preview if bPreview is true otherwise capture image.
		/// </summary>
		/// <param name="bPreview"></param>
		/// <returns></returns>
		public unsafe bool SetImageBitmap(bool bPreview)
		{
			// Switches away from mode 0, which the constructor and Close set for no preview image
			// use.
			BcdSetScanImageMode(1);
			BmpFormat bmp;

			// The sections of an earlier call are released before new ones replace them.
			BcdDestroyDIBSection(_hBitmapPreview);
			BcdDestroyDIBSection(_hBitmapCapture);
			// bmp starts uninitialised; the driver fills it, and copying it to the field keeps its
			// pointers after this method returns.
			_hBitmapPreview = BcdCreateDIBSection(&bmp, (int)PREVIEW_SIZE.PREVIEW_SOURCE_WIDTH, (int)PREVIEW_SIZE.PREVIEW_SOURCE_HEIGHT);
			_bmpPreview = bmp;
			BmpFormat bmp2;
			// Both sections are created on every call; the capture one is twice the preview size
			// each way.
			_hBitmapCapture = BcdCreateDIBSection(&bmp2, (int)PREVIEW_SIZE.IMAGE_WIDTH, (int)PREVIEW_SIZE.IMAGE_HEIGHT);
			_bmpCapture = bmp2;

			// Only the preview handle decides the result.
			if (_hBitmapPreview != IntPtr.Zero)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Gets bitmap image from BmpFormat's data, bpf by SetImageBitmap function.
		/// Previously called SetImageBitmap must be called.
		/// </summary>
		/// <param name="bPreview"></param>
		/// <returns></returns>
		public Bitmap GetImageBitmap(bool bPreview)
		{
			// Handles are IntPtr.Zero until SetImageBitmap has run, and again after Close.
			if (bPreview)
				return Bitmap.FromHbitmap(_hBitmapPreview);	// 376×240 image for preview
			else
				return Bitmap.FromHbitmap(_hBitmapCapture);	// 752×480 image for capture
		}

		/// <summary>
		/// Enables the image capture feature.
		/// </summary>
		/// <param name="bTrigger"></param>
		public void TriggerEnable(bool bTrigger)
		{
			BcdTriggerEnable(bTrigger);
		}

		/// <summary>
		/// Checks if Image capture feature is turrnd on or not.
		/// </summary>
		/// <returns></returns>
		public bool IsTriggerEnabled()
		{
			return BcdIsTriggerEnabled();
		}

		/// <summary>
		/// Enables all of barcode types.
		/// </summary>
		/// <param name="bEnable"></param>
		/// <returns></returns>
		public bool EnableALLBarcode(bool bEnable)
		{
			return BcdEnableALLBarcode(bEnable);
		}

		#endregion
		#endregion
	}
}
