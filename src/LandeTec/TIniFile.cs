/*
 * Reads an INI file into memory with a plain managed parser, so it works the same on Windows and
 * Linux. "[name]" starts a section and "key=value" adds a key to it; names and values are trimmed
 * and compared without regard to case. Lines starting with ';' or '#' are comments. When a
 * section or key occurs twice, the first one counts. A missing or unreadable file reads as empty,
 * so every lookup returns its default.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LandeTec
{
	public class TIniFile {
		// Section names in file order, and the keys of each section.
		private List<string> m_Sections = new List<string>();
		private Dictionary<string, Dictionary<string, string>> m_Values =
			new Dictionary<string, Dictionary<string, string>>( StringComparer.OrdinalIgnoreCase );

		public TIniFile() {
		}

		public TIniFile( string cFileName ) {
			OpenFile( cFileName );
		}

		public void OpenFile( string cFileName ) {
			m_Sections.Clear();
			m_Values.Clear();
			string[] lines;
			try {
				lines = File.ReadAllLines( cFileName );
			} catch( Exception ) {
				return;
			}

			Dictionary<string, string> keys = null;
			foreach( string rawLine in lines ) {
				string line = rawLine.Trim();
				if( line.Length == 0 || line[0] == ';' || line[0] == '#' ) {
					continue;
				}
				if( line[0] == '[' ) {
					int end = line.IndexOf( ']' );
					string section = ( end < 0 ? line.Substring( 1 ) : line.Substring( 1, end - 1 ) ).Trim();
					if( !m_Values.TryGetValue( section, out keys ) ) {
						keys = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
						m_Values.Add( section, keys );
						m_Sections.Add( section );
					}
					continue;
				}
				int eq = line.IndexOf( '=' );
				if( keys == null || eq <= 0 ) {
					continue;
				}
				string key = line.Substring( 0, eq ).Trim();
				if( !keys.ContainsKey( key ) ) {
					keys.Add( key, line.Substring( eq + 1 ).Trim() );
				}
			}
		}

		public string[] GetSections() {
			return m_Sections.ToArray();
		}

		public string GetINIString( string cSection, string cKey, string cDefault ) {
			Dictionary<string, string> keys;
			string value;
			if( m_Values.TryGetValue( cSection, out keys ) && keys.TryGetValue( cKey, out value ) ) {
				return value;
			}
			return cDefault;
		}

		/// <summary>
		/// Reads the leading integer of the value (as "128 ; bytes" gives 128); a missing key or
		/// a value that does not start with a number gives iDefault.
		/// </summary>
		public int GetINIInt( string cSection, string cKey, int iDefault = 0 ) {
			string value = GetINIString( cSection, cKey, null );
			if( value == null ) {
				return iDefault;
			}
			int len = 0;
			if( len < value.Length && ( value[len] == '-' || value[len] == '+' ) ) {
				len++;
			}
			while( len < value.Length && char.IsDigit( value[len] ) ) {
				len++;
			}
			int result;
			if( int.TryParse( value.Substring( 0, len ), System.Globalization.NumberStyles.AllowLeadingSign,
				System.Globalization.CultureInfo.InvariantCulture, out result ) ) {
				return result;
			}
			return iDefault;
		}
	}
}
