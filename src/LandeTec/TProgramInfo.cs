/*
 * Version and location of the running program, taken from the entry assembly (the executing
 * assembly when there is none). Versions are packed into one integer as
 * (Major*100+Minor)*10000+Build, so 1.2.345 gives 1020345 and is written "1.02.0345".
 */
using System;
using System.IO;
using System.Reflection;

namespace LandeTec
{
	public static class TProgramInfo {
		static Assembly GetProgramAssembly() {
			// The program is one assembly: this one, also when a test runner is the entry assembly.
			return typeof( TProgramInfo ).Assembly;
		}

		/// <summary>
		/// The program version packed as (Major*100+Minor)*10000+Build.
		/// </summary>
		public static int ProgramBuidVer {
			get {
				Version ver = GetProgramAssembly().GetName().Version;
				return ( ver.Major * 100 + ver.Minor ) * 10000 + ver.Build;
			}
		}

		/// <summary>
		/// Writes a packed version as "M.mm.bbbb" (1020345 → "1.02.0345"). Without the build
		/// number the value holds only Major*100+Minor and is written "M.mm" (102 → "1.02").
		/// </summary>
		public static string FormatVersionString( int iVersion, bool bWithBuild ) {
			int iMajorMinor = bWithBuild ? iVersion / 10000 : iVersion;
			string cVer = ( iMajorMinor / 100 ).ToString() + "." + ( iMajorMinor % 100 ).ToString( "00" );
			if( bWithBuild ) {
				cVer += "." + ( iVersion % 10000 ).ToString( "0000" );
			}
			return cVer;
		}

		public static string GetProgramVersionString() {
			return FormatVersionString( ProgramBuidVer, true );
		}

		/// <summary>
		/// The folder that holds the program's executable.
		/// </summary>
		public static string GetAppExeFolder() {
			return Path.GetDirectoryName( GetProgramAssembly().Location );
		}
	}
}
