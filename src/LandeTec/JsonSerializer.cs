/*
 * Writes objects as JSON files through Newtonsoft.Json: public fields and properties are written,
 * members holding null are left out. The file is UTF-8 without a byte order mark.
 */
using System.IO;
using Newtonsoft.Json;

namespace LandeTec
{
	public class JsonSerializer {
		public void SaveParams( string cFileName, object obj ) {
			SaveJsonParams( cFileName, obj );
		}

		public static void SaveJsonParams( string cFileName, object obj ) {
			JsonSerializerSettings settings = new JsonSerializerSettings();
			settings.NullValueHandling = NullValueHandling.Ignore;
			File.WriteAllText( cFileName, JsonConvert.SerializeObject( obj, settings ) );
		}
	}
}
