/*
 * Checks that CrcPlaceHolderReplacer.PlaceHolder() returns the text <CRC-APP> by embedding it in a
 * sentence.
 */
using NUnit.Framework;
using ExportPlugin.FieldServer;

namespace ExportPlugin.Test

{
    [TestFixture]
    public class CrcTest
    {
        [Test]
        public void Replacer()
        {
            CrcPlaceHolderReplacer crc = new CrcPlaceHolderReplacer(1234);
            Assert.AreEqual("line with crc place holder <CRC-APP> insite", "line with crc place holder " + CrcPlaceHolderReplacer.PlaceHolder() + " insite");
        }
    }
}
