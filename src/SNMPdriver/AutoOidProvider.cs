/*
 * Hands out consecutive OIDs starting at the base: a base of 5 yields 5, 6, 7 on successive calls.
 */
namespace SNMPdriver
{
    public class AutoOidProvider : IOidProvider
    {
        private int oid;

        public AutoOidProvider (int baseOid)
        {
            this.oid = baseOid;
        }

        public int Get()
        {
            var currentOid = oid;
            oid++;
            return currentOid;
        }
    }
}
