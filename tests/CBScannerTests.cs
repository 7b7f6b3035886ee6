/*
 * Drives CBScanner from a list of label lines, each a symbology name, a space, then the data.
 * Record collects every OnScanned call as (data, nLen, barType, err). The tests check data, length
 * and error directly and check the type through GetBarTypeString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace BCD.net.Tests
{
	public class CBScannerTests
	{
		/// <summary>
		/// Symbology index passed to EnableBarcode to switch EAN13 off in the test below.
		/// </summary>
		private const int EAN13 = 4;

		// Puts the labels before the scanner, in a file that BCD_LABELS names.
		internal static void HoldLabels(params string[] labels)
		{
			string path = Path.GetTempFileName();
			File.WriteAllLines(path, labels);
			Environment.SetEnvironmentVariable("BCD_LABELS", path);
		}

		private static CBScanner Open(params string[] labels)
		{
			HoldLabels(labels);
			return new CBScanner();
		}

		private static List<Tuple<string, uint, int, int>> Record(CBScanner scanner)
		{
			var reads = new List<Tuple<string, uint, int, int>>();
			scanner.OnScanned += (data, nLen, barType, err) => reads.Add(Tuple.Create(data, nLen, barType, err));
			return reads;
		}

		[Fact]
		public void TriggerDeliversEachLabelThroughOnScannedThenAFailedRead()
		{
			CBScanner scanner = Open("EAN13 5901234123457", "Code128 HELLO 42");
			var reads = Record(scanner);
			scanner.Enable(true);
			scanner.TriggerTurnOn(true);
			scanner.TriggerTurnOn(true);
			// There are two labels and three pulls, so the third pull finds nothing left and
			// arrives as empty data with err 1.
			scanner.TriggerTurnOn(true);

			Assert.Equal(3, reads.Count);
			Assert.Equal(Tuple.Create("5901234123457", 13u, 0), Tuple.Create(reads[0].Item1, reads[0].Item2, reads[0].Item4));
			Assert.Equal("EAN13", scanner.GetBarTypeString((uint)reads[0].Item3));
			// The data is everything after the first space, so "Code128 HELLO 42" gives "HELLO 42"
			// with nLen 8.
			Assert.Equal(Tuple.Create("HELLO 42", 8u, 0), Tuple.Create(reads[1].Item1, reads[1].Item2, reads[1].Item4));
			Assert.Equal("Code128", scanner.GetBarTypeString((uint)reads[1].Item3));
			Assert.Equal("", reads[2].Item1);
			Assert.Equal(1, reads[2].Item4);
			scanner.Close();
		}

		[Fact]
		public void DisabledSymbologyIsNotDecodedUntilAllAreEnabled()
		{
			CBScanner scanner = Open("EAN13 5901234123457", "EAN13 4006381333931");
			var reads = Record(scanner);
			scanner.Enable(true);
			scanner.EnableBarcode(EAN13, false);
			scanner.TriggerTurnOn(true);
			scanner.EnableALLBarcode(true);
			scanner.TriggerTurnOn(true);

			Assert.Equal(Tuple.Create("", 1), Tuple.Create(reads[0].Item1, reads[0].Item4));
			// The second pull decodes the second label, so the first label was used up by the
			// failed pull rather than retried.
			Assert.Equal(Tuple.Create("4006381333931", 0), Tuple.Create(reads[1].Item1, reads[1].Item4));
			scanner.Close();
		}
	}
}
