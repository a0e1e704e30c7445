/*
 * Checks that NamespacerFacade.Main returns 1 both when a file's namespace does not match its
 * folder under the given root namespace and when the folder does not exist.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace Namespacer.UnitTest
{
    [TestFixture]
    public class NamespacerFacadeTest
    {
        [Test]
        public void MainReportsTheFileWithTheWrongNamespace()
        {
            string baseFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string subDir = Path.Combine(baseFolder, "xyz");
            Directory.CreateDirectory(subDir);
            // Parent plus folder xyz gives Parent.xyz, so only MessageImpl.cs, which declares
            // Parent.abc, mismatches.
            File.WriteAllText(Path.Combine(subDir, "Message.cs"), "namespace Parent.xyz {\n");
            File.WriteAllText(Path.Combine(subDir, "MessageImpl.cs"), "namespace Parent.abc {\n");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Output is captured here and restored in finally, before the asserts, so failures
            // print normally.
            Console.SetOut(output);

            try
            {
                Assert.AreEqual(1, NamespacerFacade.Main(new string[] { baseFolder, "Parent" }));
            }
            finally
            {
                Console.SetOut(console);
                Directory.Delete(baseFolder, true);
            }

            // The report's spacing, quotes and tabs must match exactly.
            StringAssert.Contains("MessageImpl.cs\" \n\t\t Actual -   \"Parent.abc\" \n\t\t Expected - \"Parent.xyz\"", output.ToString());
            // The trailing quote keeps this from matching "MessageImpl.cs".
            StringAssert.DoesNotContain("Message.cs\"", output.ToString());
        }

        [Test]
        public void MainReturnsOneForAMissingFolder()
        {
            // This random folder is never created.
            Assert.AreEqual(1, NamespacerFacade.Main(new string[] { Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) }));
        }
    }
}
