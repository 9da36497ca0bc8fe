using NUnit.Framework;
using System.IO;

namespace FieldServerConfig.Test {
    [TestFixture]
    public class CommentTest
    {
        /// <summary>
        /// Comment lines carry the "// " prefix and end in CRLF.
        /// </summary>
        [Test]
        public void Comments()
        {
            using (StringWriter ostream = new StringWriter())
            {
                Comment comment = new Comment(ostream);
                comment.Write("This is a comment");
                Assert.AreEqual("// This is a comment\r\n", ostream.ToString());
            }
        }
    }
}
