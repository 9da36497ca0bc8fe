/*
 * Checks that a table writes its title and header even with no rows. It also checks that a later
 * serialization, after a row is added, repeats the title and header before that row.
 */
using System.Collections.Generic;
using System.Text;
using NUnit.Framework;
using System.IO;

namespace FieldServerConfig.Test {
    [TestFixture]
    public class TableTest
    {
        [Test]
        public void Header()
        {
            using (StringWriter ostream = new StringWriter())
            {
                Table table = new Table("Data_Arrays",
                                        new string[]{   "Data_Array_Name", 
                                                        "Data_Format", 
                                                        "Data_Array_Length"
                                                    },
                                                    ostream);
                table.Serialize();                
                // The expected text is built with CRLF and then mapped to Environment.NewLine, so
                // the assertion holds on any platform.
                Assert.AreEqual("Data_Arrays\r\nData_Array_Name,Data_Format,Data_Array_Length\r\n".Replace("\r\n", System.Environment.NewLine),
                                ostream.ToString());
                StringBuilder SBuilder = ostream.GetStringBuilder();
                // Clearing the writer's buffer leaves only the second serialization's output to
                // compare.
                SBuilder.Remove(0, SBuilder.Length);
                string[] items = new string[] { "DA_M_IO_W_PA_01", "Sint16", "17" };
                table.Add(items);
                // The table still holds its title and header, so this second call writes three
                // lines, not just the new row.
                table.Serialize();
                Assert.AreEqual("Data_Arrays\r\nData_Array_Name,Data_Format,Data_Array_Length\r\nDA_M_IO_W_PA_01,Sint16,17\r\n".Replace("\r\n", System.Environment.NewLine),
                                ostream.ToString());
            }
        }
    }
}
