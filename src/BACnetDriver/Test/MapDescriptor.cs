/*
 * NUnit fixture for BACnet naming. ParameterName checks that PA, 01 and SEt give SMD_PA_01_SEt,
 * and ArrayName expects DA_B_IO_W_PA_01 for category PA.
 */
using FieldServerDataType;
using MCXShape;
using NUnit.Framework;


namespace BACnetDriver.Test
{
	[TestFixture]
	public class MapDescriptor
	{
		[Test]
		public void ParameterName()
		{
			MapDescriptorName name = new MapDescriptorName("PA", "01", "SEt");
            Assert.AreEqual("SMD_PA_01_SEt", name.ToString());
		}



		[Test]
		public void ArrayName()
		{
			DeviceName deviceName = new DeviceName();
			DataArrayName name    = new DataArrayName("PA", deviceName);
			Assert.AreEqual("DA_B_IO_W_PA_01", name.ToString());
		}
	}
}
