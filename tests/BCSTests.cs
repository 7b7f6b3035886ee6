/*
 * Calls the static BCS entry points directly and checks that each setting written reads back
 * through its getter. A two-label queue shows what BCS_BarcodeScanSE955 returns when one of the
 * two symbologies is switched off. The labels are put in place with CBScannerTests.HoldLabels.
 */
using System.Text;
using Xunit;

namespace BCD.net.Tests
{
	public class BCSTests
	{
		[Fact]
		public void PrefixSuffixAndHotKeyPathsRoundTrip()
		{
			// Each array ends with an explicit NUL, and the asserts below expect the strings read
			// back without it.
			BCS.BCS_SetPrefix("<<\0".ToCharArray());
			BCS.BCS_SetSuffix(">>\0".ToCharArray());
			BCS.BCS_SetHotKey(2, "\\Windows\\scan.exe\0".ToCharArray(), "\\Windows\\scan2.exe\0".ToCharArray());
			StringBuilder prefix = new StringBuilder(64), suffix = new StringBuilder(64);
			StringBuilder path1 = new StringBuilder(260), path2 = new StringBuilder(260);
			BCS.BCS_GetPrefixCS(prefix);
			BCS.BCS_GetSuffixCS(suffix);
			BCS.BCS_GetHotKey(2, path1, path2);

			Assert.Equal("<<", prefix.ToString());
			Assert.Equal(">>", suffix.ToString());
			Assert.Equal("\\Windows\\scan.exe", path1.ToString());
			Assert.Equal("\\Windows\\scan2.exe", path2.ToString());
		}

		[Fact]
		public void SE955SkipsALabelWhoseSymbologyIsOff()
		{
			CBScannerTests.HoldLabels("EAN13 5901234123457", "Code39 ABC-123");
			BCS.BCS_SETEAN13(false);
			Assert.True(BCS.BCS_InitBarcode());
			StringBuilder data = new StringBuilder(256), type = new StringBuilder(32);

			// The EAN13 label comes first, so with EAN13 off this pull returns 0 and leaves the
			// data buffer empty.
			Assert.Equal(0, BCS.BCS_BarcodeScanSE955());
			BCS.BCS_GetBarcodeDataCS(data);
			Assert.Equal("", data.ToString());
			// The next pull reaches the Code39 label and returns 1.
			Assert.Equal(1, BCS.BCS_BarcodeScanSE955());
			BCS.BCS_GetBarcodeDataCS(data);
			BCS.BCS_GetBarcodeTypeCS(type);
			Assert.Equal("ABC-123", data.ToString());
			Assert.Equal("Code39", type.ToString());
			BCS.BCS_SETEAN13(true);
			BCS.BCS_CloseBarcode();
		}

		[Fact]
		public void SE955ParameterAndBacklightTimeoutRoundTrip()
		{
			Assert.True(BCS.BCS_SE955SetParameter(0x8A, 7));
			Assert.True(BCS.BCS_SetBkLTimeOut(0, 30));
			Assert.True(BCS.BCS_SetBkLTimeOut(1, 120));
			uint battery = 0, ac = 0;

			// 0x8A and 7 serve only as a key and value to round-trip; backlight index 0 is read
			// into battery and index 1 into ac.
			Assert.Equal(7, BCS.BCS_SE955GetParameter(0x8A));
			Assert.True(BCS.BCS_GetBkLTimeOut(0, ref battery));
			Assert.True(BCS.BCS_GetBkLTimeOut(1, ref ac));
			Assert.Equal(30u, battery);
			Assert.Equal(120u, ac);
		}
	}
}
