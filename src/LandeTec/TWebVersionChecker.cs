/*
 * Stand-in for the web version record: only the members MCXShape calls. No update service can be
 * reached, so the record describes the running program itself: VersionStr is the version of the
 * program's assembly and MoreInfoUrl is empty (no release page to open).
 */
using System.Reflection;

namespace LandeTec
{
	public class TWebVersionChecker {
		public string VersionStr;
		public string MoreInfoUrl = "";

		public TWebVersionChecker() {
			Assembly asm = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
			VersionStr = asm.GetName().Version.ToString();
		}
	}
}
