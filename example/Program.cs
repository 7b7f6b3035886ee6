using System;

namespace BCD.net.Example
{
	/// <summary>
	/// Opens the scanner, prints its model, and pulls the trigger until a pull reads nothing.
	/// </summary>
	class Program
	{
		static void Main()
		{
			CBScanner scanner = new CBScanner();
			Console.WriteLine(scanner.GetModelName());
			Console.WriteLine(scanner.GetModelSerialNumber());

			bool read = false;
			scanner.OnScanned += (data, nLen, barType, err) =>
			{
				read = err == 0;
				if (read)
					Console.WriteLine(scanner.GetBarTypeString((uint)barType) + " " + data + " (" + nLen + ")");
				else
					Console.WriteLine("no read (err " + err + ")");
			};
			scanner.Enable(true);
			do
			{
				read = false;
				scanner.TriggerTurnOn(true);
			} while (read);
			scanner.Close();
		}
	}
}
