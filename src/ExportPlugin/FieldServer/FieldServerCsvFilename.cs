/*
 * Builds the path of a configuration file from a folder and a fixed file name, plus a temporary
 * path made by appending ".tmp" to that full path.
 */
namespace ExportPlugin.FieldServer
{
    public class FieldServerTempConfigurationFilename
    {
        readonly private FieldServerConfigurationFilename fieldServerConfigurationFilename;
        readonly private string tmpExtension = ".tmp";
        public FieldServerTempConfigurationFilename(FieldServerConfigurationFilename fieldServerConfigurationFilename)
        {
            this.fieldServerConfigurationFilename = fieldServerConfigurationFilename;
        }

        public override string ToString()
        {
            // The suffix goes after the whole path, so folder "cfg" gives "cfg" combined with
            // "Modbus-SNMP.csv.tmp" rather than a replaced extension.
            return (fieldServerConfigurationFilename.ToString() + tmpExtension);
        }

    }
    public class FieldServerConfigurationFilename
    {
        public readonly string folder;

        public const string filename = "Modbus-SNMP.csv";
        public FieldServerConfigurationFilename(string folder)
        {
            this.folder = folder;
        }
        public override string ToString()
        {
            // Path.Combine inserts the directory separator when folder lacks one, and throws
            // ArgumentNullException for a null folder.
            return (System.IO.Path.Combine(folder,filename));
        }
    }
}
