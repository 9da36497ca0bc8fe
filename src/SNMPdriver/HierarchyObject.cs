/*
 * One node of an SNMP OID tree, with a name, a numeric OID component and an optional parent. Nodes
 * are built parent-first because the parent reference is fixed at construction.
 */
using FieldServerConfig;
using FieldServerDataType;

namespace SNMPdriver
{
    public class HierarchyObject
    {
        private readonly string name;
        private readonly string dataArrayName;
        private readonly int snmpOid;
        private readonly HierarchyObject parent;
        private readonly string dataType;

        public HierarchyObject(string name, string dataArrayName, int snmpOid, HierarchyObject parent, string dataType)
        {
            this.name = name;
            this.snmpOid = snmpOid;
            this.parent = parent;
            this.dataType = dataType;
            this.dataArrayName = dataArrayName;
        }

        public override string ToString()
        {
            return name;
        }

        public string OidPath()
        {
            // Recurses up the parents. For private(4), enterprises(1) and dorrevia(9615) this
            // yields "4.1.9615".
            if (parent != null)
                return parent.OidPath() + "." + snmpOid.ToString();
            return snmpOid.ToString();
        }

        /// <summary>
        /// Writes a row with a constant offset of 0 and length of 1. The SNMP_OID column holds only
        /// this node's own component, not the dotted path. A node without a parent shows "-" as its
        /// parent.
        /// </summary>
        public void AddToMapDescription(Table table, string nodeName)
        {
            var parentName = parent?.ToString() ?? "-";
            table.Add(new[]{ToString(), dataArrayName, "0", "Passive", nodeName, "1", snmpOid.ToString(), parentName, dataType});
        }
    }
}
