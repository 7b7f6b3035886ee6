// Stand-in for the .NET Compact Framework's Microsoft.WindowsCE.Forms assembly, which this
// machine does not have. It holds only the members that BCD.net calls. A window handle here is
// the address of a native-callable function that turns its arguments into a Message and hands it
// to WndProc; the device stand-ins call that address where the terminal's SendMessage would be.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
	/// <summary>
	/// A window message.
	/// </summary>
	public struct Message
	{
		public int Msg;
		public IntPtr LParam;
	}

	/// <summary>
	/// A hidden window that receives messages through WndProc.
	/// </summary>
	public class MessageWindow : IDisposable
	{
		private delegate IntPtr WindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		// Kept in a field so that the delegate lives as long as its function pointer is in use.
		private WindowProc _proc;
		private IntPtr _hwnd;

		public MessageWindow()
		{
			_proc = Receive;
			_hwnd = Marshal.GetFunctionPointerForDelegate(_proc);
		}

		public IntPtr Hwnd
		{
			get { return _hwnd; }
		}

		private IntPtr Receive(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Message m = new Message();
			m.Msg = msg;
			m.LParam = lParam;
			WndProc(ref m);
			return IntPtr.Zero;
		}

		protected virtual void WndProc(ref Message m)
		{
		}

		public void Dispose()
		{
			_hwnd = IntPtr.Zero;
		}
	}
}
