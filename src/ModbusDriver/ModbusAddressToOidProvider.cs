/*
 * Holds a Modbus address that a caller sets and that is later read back as an OID. Get returns
 * whatever Set stored last, or 0 before any Set.
 */
using SNMPdriver;

namespace ModbusDriver
{
    public class ModbusAddressToOidProvider : IOidProvider
    {
        private int modbusAddress;

        public ModbusAddressToOidProvider()
        {
            modbusAddress = 0;
        }

        public void Set(int modbusAddress)
        {
            this.modbusAddress = modbusAddress;
        }

        public int Get()
        {
            return modbusAddress;
        }
    }
}
