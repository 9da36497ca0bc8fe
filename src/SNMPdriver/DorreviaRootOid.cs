/*
 * Builds the fixed chain of HierarchyObjects from "private" down to a node for the current
 * application. Root returns the last node, which serves as the parent for further objects. Path
 * returns every node in the chain in root-to-leaf order.
 */
using System.Collections.Generic;
using MCXShape;

namespace SNMPdriver
{
    public class DorreviaRootOid
    {
        private HierarchyObject root;
        private List<HierarchyObject> hierarchyObjectList = new List<HierarchyObject>();

        /// <summary>
        /// Builds the chain private.enterprises.dorrevia.MCX.application, giving
        /// 4.1.9615.4.&lt;hash&gt; beneath the parent.
        /// </summary>
        public DorreviaRootOid(ApplicationHash applicationHash)
        {
            // Its null parent makes this the top of the chain, so its OidPath is just "4".
            var private_ = new HierarchyObject ("private", "DUMMY", 4, null, "-");
            hierarchyObjectList.Add(private_);
            var enterprises = new HierarchyObject("enterprises", "DUMMY", 1, private_, "-");
            hierarchyObjectList.Add(enterprises);
            var dorrevia = new HierarchyObject("dorrevia", "DUMMY", 9615, enterprises, "-");
            hierarchyObjectList.Add(dorrevia);
            var mcx = new HierarchyObject ("MCX", "DUMMY", 4, dorrevia, "-");
            hierarchyObjectList.Add(mcx);
            // The node is named by ApplicationHash.ToString, which returns AppName, and numbered
            // by ApplicationHash.Get.
            var applicationName = new HierarchyObject(applicationHash.ToString(), "DUMMY", applicationHash.Get(),
                mcx, "-");
            hierarchyObjectList.Add(applicationName);
            root = applicationName;
        }

        public HierarchyObject Root()
        {
            return root;
        }

        public List<HierarchyObject> Path()
        {
            // Returns the internal list itself, ordered from private down to the application node.
            return hierarchyObjectList;
        }
    }
}
