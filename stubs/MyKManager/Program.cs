// Stand-in for MyK Manager.exe, the tool that manages the files on a MyK programming key. Only what
// MCXShape starts, in the project folder:
//   MyKManager.exe -import <folder> "<drive>:/<path>"  copies the files of <folder> onto the key's
//                                                      drive 0: or 1: under <path>;
//   MyKManager.exe                                     (the real one opens its window) lists the
//                                                      files on the key.
// The key is the folder MyK in the working folder: drive N: is MyK/N. Each run appends its command
// line and exit code to MyKManager.log in the working folder.
// Exit code 0 = done, 1 = the folder to import does not exist, 2 = not a drive 0: or 1:,
// 3 = unknown command line.

using System;
using System.IO;

namespace MyKManager
{
	internal static class Program
	{
		static int Main(string[] args)
		{
			int result;
			try {
				result = Run(args);
			}
			catch (Exception ex) {
				Console.Error.WriteLine(ex.Message);
				result = 4;
			}
			File.AppendAllText("MyKManager.log", "MyKManager " + string.Join(" ", args) + " -> " + result + Environment.NewLine);
			return result;
		}

		static int Run(string[] args)
		{
			if (args.Length == 0) {
				if (Directory.Exists("MyK"))
					foreach (string f in Directory.GetFiles("MyK", "*", SearchOption.AllDirectories))
						Console.WriteLine(f);
				return 0;
			}
			if (args.Length != 3 || args[0] != "-import") {
				Console.Error.WriteLine("usage: MyKManager [-import <folder> <drive>:/<path>]");
				return 3;
			}
			string source = args[1];
			string dest = args[2];
			if (!Directory.Exists(source)) {
				Console.Error.WriteLine("The folder " + source + " does not exist");
				return 1;
			}
			if (dest.Length < 2 || (dest[0] != '0' && dest[0] != '1') || dest[1] != ':') {
				Console.Error.WriteLine("Not a MyK drive: " + dest);
				return 2;
			}
			string target = Path.Combine(Path.Combine("MyK", dest.Substring(0, 1)), dest.Substring(2).Trim('/', '\\'));
			Directory.CreateDirectory(target);
			foreach (string f in Directory.GetFiles(source)) {
				File.Copy(f, Path.Combine(target, Path.GetFileName(f)), true);
				Console.WriteLine(Path.GetFileName(f) + " -> " + dest);
			}
			return 0;
		}
	}
}
