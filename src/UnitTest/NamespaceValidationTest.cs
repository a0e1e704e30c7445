/*
 * Tests NamespaceConsistencyValidator against real files. Each test creates a temporary folder
 * under the working directory, writes .cs files into its "xyz" subfolder, and checks
 * VerifyFolder's result. Teardown deletes the whole tree. The cases are a valid file, a
 * case-insensitive match, AssemblyInfo skipping, and a valid file mixed with an invalid one.
 */
using System;
using NameSpacer;
using NUnit.Framework;
using System.IO;

namespace Namespacer.UnitTest
{
    [TestFixture]
    public class NamespaceValidationTest
    {
        private string _baseFolder;

        [SetUp]
        public void setup()
        {
            // The folder name varies with the millisecond component of the clock, and it ends with
            // a separator so subfolder names can be concatenated directly.
            _baseFolder = @".\folderForTest" + DateTime.Now.Millisecond + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(_baseFolder);
        }

        [TearDown]
        public void TearDown()
        {
            // A recursive delete also removes the files each test wrote.
            Directory.Delete(_baseFolder, true);
        }

        [Test]
        public void AppendDirectorySeparatorIfMissing()
        {
            // The constructor turns "." into "." followed by the separator.
            NamespaceParser parser = new NamespaceParser(@".", string.Empty);
            Assert.IsTrue(parser.RootFolder.EndsWith(Convert.ToString(Path.DirectorySeparatorChar)));
        }
      
        [Test]
        public void VerifyFolderWithASingleValidFile()
        {
            string subDir = _baseFolder + "xyz";
            Directory.CreateDirectory(subDir);
            File.WriteAllText(subDir + Path.DirectorySeparatorChar + "Message.cs", _validFileContent);

            // With the temporary folder as root and no parent, files in "xyz" are expected to
            // declare "xyz", which matches the valid content.
            NamespaceConsistencyValidator validator = new NamespaceConsistencyValidator(new NamespaceParser(_baseFolder, string.Empty), true);

            Assert.IsTrue(validator.VerifyFolder());
        }

        [Test]
        public void Verify_CaseInsensitive_Mode()
        {
            string subDir = _baseFolder + "xyz";
            Directory.CreateDirectory(subDir);
            // The file declares "XYZ" while the folder implies "xyz", so it passes only because
            // case sensitivity is off.
            File.WriteAllText(subDir + Path.DirectorySeparatorChar + "Message.cs", _validFileContent.Replace("xyz", "XYZ"));

            NamespaceConsistencyValidator validator = new NamespaceConsistencyValidator(new NamespaceParser(_baseFolder, string.Empty), false);

            Assert.IsTrue(validator.VerifyFolder());
        }
        
        [Test]
        public void AssemblyInfoIsIgnored()
        {
            string subDir = _baseFolder + "xyz";
            Directory.CreateDirectory(subDir);
            File.WriteAllText(subDir + Path.DirectorySeparatorChar + "Message.cs", _validFileContent);
            // This content has no namespace at all, but the file is skipped by name before it is
            // read.
            File.WriteAllText(subDir + Path.DirectorySeparatorChar + "AssemblyInfo.cs", "anything can go here.");

            NamespaceConsistencyValidator validator = new NamespaceConsistencyValidator(new NamespaceParser(_baseFolder, string.Empty), true);

            Assert.IsTrue(validator.VerifyFolder());
        }

        [Test]
        public void VerifyFolderWithAdditionalInvalidFile()
        {
            string subDir = _baseFolder + "xyz";
            Directory.CreateDirectory(subDir);
            File.WriteAllText(subDir + Path.DirectorySeparatorChar + "Message.cs", _validFileContent);
            File.WriteAllText(subDir + Path.DirectorySeparatorChar +"MessageImpl.cs", _invalidFileContent);

            NamespaceConsistencyValidator validator = new NamespaceConsistencyValidator(new NamespaceParser(_baseFolder, string.Empty), true);

            // MessageImpl.cs declares "xyz.abc" in folder "xyz", so the overall result is false
            // even though Message.cs is valid.
            Assert.IsFalse(validator.VerifyFolder());
        }
 
        private string _validFileContent = "using System.IO;\n namespace xyz {\n";
        private string _invalidFileContent = "using System.IO;\n namespace xyz.abc {\n";

    }
}
