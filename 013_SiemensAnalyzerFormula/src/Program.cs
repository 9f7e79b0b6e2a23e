using System;
using System.Windows.Forms;

namespace Siemens.Analyzer.Formula
{
	/// <summary>
	/// Starts the formula editor: Formula.exe [address [user]] connects to the analyzer at the
	/// address, as the user, when they are given.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Formula form = new Formula();
			if (args.Length > 0)
				form.IPaddress = args[0];
			if (args.Length > 1)
				form.username = args[1];
			Application.Run(form);
		}
	}
}
