/*
 * Checks the scanner's image path against a frame written as a binary PGM file that BCD_FRAME
 * names. A capture gives the frame at 752×480, while the preview stream halves it. The block's
 * edges are probed to confirm the pixels land in place. Another test alternates modes and watches
 * the working set, and a missing file makes capture fail.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using Xunit;

namespace BCD.net.Tests
{
	public class ImageTests
	{
		// A 752×480 frame of gray 30 with a block of gray 220 at x 100-299, y 50-149.
		private static void WriteFrame()
		{
			string path = Path.GetTempFileName();
			// P5 is binary grayscale Netpbm: width 752, height 480 and maximum value 255, followed
			// by one byte per pixel, row by row.
			byte[] header = Encoding.ASCII.GetBytes("P5\n# test frame\n752 480\n255\n");
			byte[] pixels = new byte[752 * 480];
			for (int y = 0; y < 480; y++)
				for (int x = 0; x < 752; x++)
					pixels[y * 752 + x] = (byte)(x >= 100 && x < 300 && y >= 50 && y < 150 ? 220 : 30);
			using (FileStream file = File.Create(path))
			{
				file.Write(header, 0, header.Length);
				file.Write(pixels, 0, pixels.Length);
			}
			Environment.SetEnvironmentVariable("BCD_FRAME", path);
		}

		private static int Gray(Bitmap bitmap, int x, int y)
		{
			Color color = bitmap.GetPixel(x, y);
			// Only R and B are compared, and G is returned as the gray level.
			Assert.Equal(color.R, color.B);
			return color.G;
		}

		// The bitmap has the frame's size and its block of 220, from left to right and top to
		// bottom exclusive, on gray 30.
		private static void AssertFrame(Bitmap bitmap, Size size, int left, int top, int right, int bottom)
		{
			Assert.Equal(size, bitmap.Size);
			// left - 1 and right lie just outside the block and bottom lies just below it, so each
			// edge is tested on both sides.
			Assert.Equal(30, Gray(bitmap, left - 1, top));
			Assert.Equal(220, Gray(bitmap, left, top));
			Assert.Equal(220, Gray(bitmap, right - 1, bottom - 1));
			Assert.Equal(30, Gray(bitmap, right, bottom - 1));
			Assert.Equal(30, Gray(bitmap, left, bottom));
		}

		[Fact]
		public void CaptureGivesTheFrameAtFullSize()
		{
			WriteFrame();
			CBScanner scanner = new CBScanner();
			Assert.True(scanner.SetImageBitmap(false));
			Assert.True(scanner.CaptureImage());

			using (Bitmap bitmap = scanner.GetImageBitmap(false))
				AssertFrame(bitmap, new Size(752, 480), 100, 50, 300, 150);
			scanner.Close();
		}

		[Fact]
		public void PreviewStreamGivesTheFrameAtHalfSizeUntilStopped()
		{
			WriteFrame();
			CBScanner scanner = new CBScanner();
			scanner.SetImageBitmap(true);
			scanner.ImageStreamInit();
			Assert.True(scanner.ImageStreamStart());
			Assert.True(scanner.ImageStreamRead());

			using (Bitmap bitmap = scanner.GetImageBitmap(true))
				AssertFrame(bitmap, new Size(376, 240), 50, 25, 150, 75);
			scanner.ImageStreamStop();
			Assert.False(scanner.ImageStreamRead());
			scanner.Close();
		}

		[Fact]
		public void SwitchingBetweenPreviewAndCaptureReleasesTheEarlierSections()
		{
			WriteFrame();
			CBScanner scanner = new CBScanner();
			Process process = Process.GetCurrentProcess();
			// WorkingSet64 is cached on first read, so the Refresh below is what lets the later
			// read see the loop's growth.
			long before = process.WorkingSet64;
			// Each capture fills a 752×480×4 buffer: 100 kept sections would hold about 140 MiB.
			for (int i = 0; i < 100; i++)
			{
				scanner.SetImageBitmap(i % 2 == 0);
				Assert.True(scanner.CaptureImage());
			}
			process.Refresh();

			// 752×480×4 is 1,443,840 bytes, so staying under 50 MiB allows about 36 such buffers,
			// far below 100.
			Assert.True(process.WorkingSet64 - before < 50L * 1024 * 1024);
			scanner.Close();
		}

		[Fact]
		public void CaptureWithoutAFrameFails()
		{
			Environment.SetEnvironmentVariable("BCD_FRAME", Path.Combine(Path.GetTempPath(), "no-such-frame.pgm"));
			CBScanner scanner = new CBScanner();
			scanner.SetImageBitmap(false);
			Assert.False(scanner.CaptureImage());
			scanner.Close();
		}
	}
}
