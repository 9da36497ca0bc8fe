/*
 * Checks that CSV inserts a list or an array as one separator-joined line, and that Row joins
 * fields without adding a newline.
 */
using System.Collections.Generic;
using System.Text;
using NUnit.Framework;
using System.IO;

namespace Providers.Test {
    [TestFixture]
    public class CsvTest
    {
        [Test]
        public void AddRow()
        {
            using (StringWriter ostreamer = new StringWriter())
            {
                CSV csv = new CSV(ostreamer, ',');
                List<string> items = new List<string> { "Lorem", "ipsum", "dolor", "sit", "amet"};
                csv.Insert(items);

                // The expected line ending is mapped to Environment.NewLine so the test passes on
                // any platform.
                Assert.AreEqual("Lorem,ipsum,dolor,sit,amet\r\n".Replace("\r\n", System.Environment.NewLine),ostreamer.ToString());
                StringBuilder SBuilder = ostreamer.GetStringBuilder();
                // Clearing the buffer shows that the second Insert writes only its own line.
                SBuilder.Remove(0,SBuilder.Length);
                string[] items2 = new string[] { "amet", "sit", "dolor", "ipsum", "Lorem" };
                csv.Insert(items2);
                Assert.AreEqual("amet,sit,dolor,ipsum,Lorem\r\n".Replace("\r\n", System.Environment.NewLine), ostreamer.ToString());
            }
        }
    }
    [TestFixture]
    public class Providers
    {
        [Test]
        public void TestCsvPropertySerialize()
        {
            CSV.Row csv = new CSV.Row(';');
            // Row.Get returns just the joined text with the given separator and no trailing
            // newline.
            Assert.AreEqual("name;sarge", csv.Get(new string[]{"name","sarge"}));    
        }
    }
}
