/*
 * Packs a folder into a zip file with System.IO.Compression. Entries are named by their path
 * relative to the folder, with '/' between folder names; an existing zip file is replaced.
 */
using System.IO;
using System.IO.Compression;

namespace LandeTec
{
	public class ZipArchive {
		/// <summary>
		/// Adds every file under cSourceDir (sub-folders included) that matches cFileFilter, a
		/// file-name pattern such as "*.txt"; null means every file.
		/// </summary>
		public void CreateZip( string cZipFileName, string cSourceDir, string cFileFilter ) {
			string cRoot = Path.GetFullPath( cSourceDir );
			string[] files = Directory.GetFiles( cRoot, cFileFilter ?? "*", SearchOption.AllDirectories );
			using( FileStream fs = new FileStream( cZipFileName, FileMode.Create ) ) {
				using( System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive( fs, ZipArchiveMode.Create ) ) {
					foreach( string file in files ) {
						string cEntry = file.Substring( cRoot.Length ).TrimStart( Path.DirectorySeparatorChar ).Replace( Path.DirectorySeparatorChar, '/' );
						zip.CreateEntryFromFile( file, cEntry );
					}
				}
			}
		}
	}
}
