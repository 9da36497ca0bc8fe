/*
 * Returns true only when the current user's domain name is exactly DORREVIA, compared
 * case-sensitively.
 */
using System;

namespace MCXShape
{
    class Dorrevia
    {
        internal static bool IsDorreviaPC()
        {
            return Environment.UserDomainName == "DORREVIA";
        }

    }
}
