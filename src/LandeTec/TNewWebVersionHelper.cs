/*
 * Stand-in for the check for a newer program version: only the members MCXShape calls. No update
 * service can be reached, so CheckNewVersion answers at once, on the calling thread, that the
 * running version is the latest: HaveNewVersion() is false and GetWebVersion() returns a
 * TWebVersionChecker describing the running program. Before the first check GetWebVersion()
 * returns null.
 */
using System;

namespace LandeTec
{
	public class TNewWebVersionHelper {
		private TWebVersionChecker m_WebVersion = null;

		/// <summary>
		/// Calls OnResult(Notify, version found); Notify is handed through unchanged.
		/// </summary>
		public void CheckNewVersion( bool Notify, Action<bool, TWebVersionChecker> OnResult ) {
			m_WebVersion = new TWebVersionChecker();
			if( OnResult != null ) {
				OnResult( Notify, m_WebVersion );
			}
		}

		public bool HaveNewVersion() {
			return false;
		}

		public TWebVersionChecker GetWebVersion() {
			return m_WebVersion;
		}
	}
}
