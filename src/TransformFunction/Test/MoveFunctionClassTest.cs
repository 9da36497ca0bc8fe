/*
 * Checks that Move reports the name "Move_Only" and that its result keeps the source's element
 * count of 17.
 */
using FieldServerDataType;
using NUnit.Framework;
namespace TransformFunction.Test {
    [TestFixture]
    public class MoveFunctionClassTest
    {
        [Test]
        public void Transform()
        {
            DataType dataType = new DataType(DataType.Types.Sint16);
            Move shift = new Move();
            Assert.AreEqual("Move_Only", shift.Name());
            
            DataArray source = new DataArray(dataType, 17);
            DataArray move = shift.Apply(source);
            Assert.AreEqual(17, move.Size());
        }
    }
}
