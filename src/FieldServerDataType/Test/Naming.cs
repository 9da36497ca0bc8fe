/*
 * Checks that the device name renders as "01" and that a data type renders as its enum member
 * name.
 */
using NUnit.Framework;

namespace FieldServerDataType.Test {
    [TestFixture]
    public class Naming
    {
        [Test]
        public void DataTypeName()
        {
            DeviceName name = new DeviceName();
            Assert.AreEqual("01", name.ToString());

            DataType dt = new DataType(DataType.Types.Sint16);
            Assert.AreEqual("Sint16",dt.ToString());
            
        }
    }
}
