using NUnit.Framework;
using System.IO;

namespace FieldServerConfig.Test {
    [TestFixture]
    public class CommentTest
    {
        /// <summary>
        /// Comment lines carry the "// " prefix and end in the platform newline (CRLF on Windows).
        /// </summary>
        [Test]
        public void Comments()
        {
            using (StringWriter ostream = new StringWriter())
            {
                Comment comment = new Comment(ostream);
                comment.Write("This is a comment");
                Assert.AreEqual("// This is a comment\r\n".Replace("\r\n", System.Environment.NewLine), ostream.ToString());
            }
        }
    }
}
