/*
 * Always renders the fixed device name "01".
 */
namespace FieldServerDataType
{
    public class DeviceName
    {
        private const string name = "01";
        public override string ToString()
        {
            return (name);
        }
    }
}
