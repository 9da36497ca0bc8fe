/*
 * NUnit fixture for Modbus naming. ParameterName only builds a DeviceName, and ArrayName expects
 * category PA with a default DeviceName to render as DA_M_IO_W_PA_01.
 */
using FieldServerDataType;
using NUnit.Framework;


namespace ModbusDriver.Test
{
	[TestFixture]
	public class MapDescriptor
	{
		[Test]
		public void ParameterName()
		{
			DeviceName deviceName = new DeviceName();
		}



		[Test]
		public void ArrayName()
		{
			DeviceName deviceName = new DeviceName();
			DataType dataType     = new DataType(DataType.Types.Sint16);
			DataArrayName name    = new DataArrayName("PA", deviceName);
			Assert.AreEqual("DA_M_IO_W_PA_01", name.ToString());
		}
	}
}
