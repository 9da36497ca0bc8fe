/*
 * Checks the exact text that OidHierarchyMapDescriptionSection writes for a three-level chain. The
 * text covers the table title, the header and one row per object in the order added.
 */
using System.IO;
using FieldServerConfig;
using FieldServerDataType;
using NUnit.Framework;
using SNMPdriver;

namespace SNMPdriver.Test
{
    [TestFixture]
    public class SnmpDriverTest
    {
        [Test]
        public void HierarchyObjects()
        {
            using (var stream = new StringWriter())
            {
                var expectedRoot = new HierarchyObject("private", "DUMMY", 4, null, "-");
                Assert.AreEqual("private", expectedRoot.ToString());
                var expectedOid = new HierarchyObject("enterprises", "DUMMY", 1, expectedRoot, "-");
                var expectedDorrevia = new HierarchyObject("Dorrevia A/S", "DUMMY", 9615, expectedOid, "-");

                // Only the node's name is used here; Node.Serialize is never called, so no Nodes
                // table appears in the output.
                var node = new Node(stream);
                var hierarchySection = new OidHierarchyMapDescriptionSection(stream, node);
                hierarchySection.Add(expectedRoot);
                hierarchySection.Add(expectedOid);
                hierarchySection.Add(expectedDorrevia);
                // The expected rows carry only each object's own OID component (4, 1, 9615), not
                // the dotted path. Each row also shows its parent's name and the node name
                // "SNMPServer".
                hierarchySection.Serialize();

                // Rows end in the platform newline (CRLF on Windows); a root's parent column shows "-".
                Assert.AreEqual(
                    "Map_Descriptors\r\nMap_Descriptor_Name,Data_Array_Name,Data_Array_Offset,Function,Node_Name,Length,SNMP_OID,Parent_Map_Descriptor,Data_Type\r\nprivate,DUMMY,0,Passive,SNMPServer,1,4,-,-\r\nenterprises,DUMMY,0,Passive,SNMPServer,1,1,private,-\r\nDorrevia A/S,DUMMY,0,Passive,SNMPServer,1,9615,enterprises,-\r\n".Replace("\r\n", System.Environment.NewLine),
                    stream.ToString());
            }
        }

    }
}
