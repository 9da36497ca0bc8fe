/*
 * The INI reader chosen when running on Mono. TIniFile already parses the file itself, on every
 * platform, so this class adds nothing; it keeps the type the callers pick on Mono.
 */
using LandeTec;

namespace LandeTecMono
{
	public class TIniFileForMono : TIniFile {
		public TIniFileForMono() {
		}
	}
}
