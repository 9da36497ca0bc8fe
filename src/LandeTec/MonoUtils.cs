/*
 * Tells whether the program runs on the Mono runtime (which defines the type Mono.Runtime).
 */
using System;

namespace LandeTecMono
{
	public static class MonoUtils {
		public static bool IsRunningOnMono() {
			return Type.GetType( "Mono.Runtime" ) != null;
		}
	}
}
