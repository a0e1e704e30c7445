/*
 * Tests NamespacerCommand's argument parsing: the default base folder ".", an explicit base folder
 * and parent namespace, and the "-i" flag in different positions. The paths "." and ".." must
 * exist, because ParseParameters throws for a missing folder. Each call also builds a parser and
 * validator.
 */
using NUnit.Framework;

namespace NameSpacer.UnitTest
{
    [TestFixture]
    public class NamespacerCommandTest
    {
        [Test]
        public void CurrentFolderIsAssumedAsRootWhenNoneIsPassed()
        {
            NamespacerCommand command = new NamespacerCommand();

            command.ParseParameters(new string[] {});
            Assert.AreEqual(@".", command.BaseFolder);
        }

        [Test]
        public void BaseFolderIsReadWhenSpecified()
        {
            NamespacerCommand command = new NamespacerCommand();

            command.ParseParameters(new string[] { @".." });
            Assert.AreEqual(@"..", command.BaseFolder);
        }

        [Test]
        public void ParentFolderIsEmptyWhenNotSpecified()
        {
            NamespacerCommand command = new NamespacerCommand();

            command.ParseParameters(new string[] { @".."});
            Assert.AreEqual(string.Empty, command.ParentNamespace);
        }

        [Test]
        public void ParentFolderIsReadWhenSpecified()
        {
            NamespacerCommand command = new NamespacerCommand();

            command.ParseParameters(new string[] { @"..", @"parentNamespace" });
            Assert.AreEqual(@"parentNamespace", command.ParentNamespace);
        }

        [Test]
        public void CaseSensitivityIsOnByDefault()
        {
            NamespacerCommand command = new NamespacerCommand();
            command.ParseParameters(new string[] { });
            Assert.IsTrue(command.CaseSensitive);
        }

        [Test]
        public void CaseSensitivityIsOffWhenIndicated()
        {
            NamespacerCommand command = new NamespacerCommand();
            // With "-i" stripped, ".." is the base folder and "xx" is the parent namespace.
            command.ParseParameters(new string[] { @"..", "xx", "-i" });
            Assert.IsFalse(command.CaseSensitive);
        }

        [Test]
        public void CaseSensitivityIsOffWhenIndicatedWithoutPassingParentNamespace()
        {
            NamespacerCommand command = new NamespacerCommand();
            // Because "-i" is stripped first, it is not taken as the parent namespace, which stays
            // empty.
            command.ParseParameters(new string[] { @"..", "-i" });

            Assert.IsTrue(string.IsNullOrEmpty(command.ParentNamespace));
            Assert.IsFalse(command.CaseSensitive);
        }

        [Test]
        public void CaseSensitivityIsOffWhenItIsTheOnlyPassedParameter()
        {
            NamespacerCommand command = new NamespacerCommand();
            // With the flag removed, no positional arguments remain, so both defaults apply.
            command.ParseParameters(new string[] { "-i" });

            Assert.IsFalse(command.CaseSensitive);
            Assert.AreEqual(".", command.BaseFolder);
            Assert.AreEqual(string.Empty, command.ParentNamespace);
        }
 
   }
}
