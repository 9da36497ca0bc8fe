/*
 * Produces a number and a name for the application, used as the last component of the root OID
 * chain. The number is the string hash of AppID and AppVersion, followed by one character for each
 * define.
 */
using MCXShape;

namespace SNMPdriver
{
    public class ApplicationHash
    {
        private readonly MCXShapeData mcxShapeData;

        public ApplicationHash(MCXShapeData mcxShapeData)
        {
            this.mcxShapeData = mcxShapeData;
        }

        public int Get()
        {
            var x = mcxShapeData.AppID + mcxShapeData.AppVersion;
            foreach (var defineElement in mcxShapeData.DefineList)
            {
                // Each define adds "T" if enabled and "F" if not; for example, enabled, disabled,
                // enabled append "TFT". Changing any define's state therefore changes the hash
                // input.
                x += defineElement.Enabled ? "T" : "F";
            }
            return x.GetHashCode();
        }

        public override string ToString()
        {
            return mcxShapeData.AppName;
        }
    }
}
