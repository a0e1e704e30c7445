/*
 * Unit tests for NamespaceParser covering two things: how ExpectedNameSpace maps folder paths to
 * namespaces, with and without a parent prefix, and how the regex extracts one-word, dotted,
 * repeated and line-broken namespace declarations. osPath converts Windows-style literals to the
 * current separator, so the same cases run on any OS.
 */
using System.IO;
using NUnit.Framework;

namespace Namespacer.UnitTest
{
    [TestFixture]
    public class NamespaceParserTest
    {
        [Test]
        public void ExpectedNameSpaceForValidFileNames()
        {
            // The root carries a trailing separator, so the constructor leaves it unchanged.
            NamespaceParser parser = new NamespaceParser(osPath(@"C:\projects\code\Src\"), string.Empty);

            Assert.AreEqual("Movies", parser.ExpectedNameSpace(osPath(@"C:\projects\code\Src\Movies\Movie.cs")));
            Assert.AreEqual("Domain.Movie", parser.ExpectedNameSpace(osPath(@"C:\projects\code\Src\Domain\Movie\MovieRenatalHistory.cs")));
            Assert.AreEqual("UI.Controllers.Movie", parser.ExpectedNameSpace(osPath(@"C:\projects\code\Src\UI\Controllers\Movie\CreateMovieController.cs")));
        }

        [Test]
        public void ExpectedNameSpaceForValidFileNamesWithFolderPrefix()
        {
            NamespaceParser parser = new NamespaceParser(osPath(@"C:\projects\code\Src\"), "MovieStore.Movies");

            // The parent prefix is joined to the folder-derived namespace with a dot.
            Assert.AreEqual("MovieStore.Movies.UI.Controllers.Movie", parser.ExpectedNameSpace(osPath(@"C:\projects\code\Src\UI\Controllers\Movie\xyz.cs")));
        }
        
        [Test]
        public void ExpectedNameSpaceReturnEmptyStringForInvalidFileNames()
        {
            NamespaceParser parser = new NamespaceParser(osPath(@"C:\projects\code\Src\"), string.Empty);

            // ".\xyz.cs" does not contain the root, so IndexOf gives -1 and the start becomes root
            // length minus one (20). The last separator is at 1, so the difference is negative and
            // the empty result is returned.
            Assert.AreEqual(string.Empty, parser.ExpectedNameSpace(osPath(@".\xyz.cs")));
        }

        [Test]
        public void NamespaceFromContentWithOneWordNamespace()
        {
            // An empty root becomes a lone separator, which content parsing never uses.
            NamespaceParser parser = new NamespaceParser(@"", string.Empty);

            Assert.AreEqual("xyz",firstNamespace(parser," namespace xyz  {"));
            // The Multiline anchor lets a declaration after other lines match, and leading spaces
            // before "namespace" are allowed.
            Assert.AreEqual("xyz", firstNamespace(parser, "some text goes here \n one line \n  namespace xyz  {"));
            // The capture runs up to '{', taking the trailing spaces and blank lines with it. Trim
            // removes them.
            Assert.AreEqual("xyz", firstNamespace(parser, "some text goes here \n one line \n  namespace xyz  \n\n{"));
        }

        [Test]
        public void NamespaceFromContentWithMultipleClassesDefined()
        {
            NamespaceParser parser = new NamespaceParser(@"", string.Empty);

            // The second declaration starts a new line after "\n", which the ^ anchor needs. Each
            // declaration gives one entry, and duplicates are kept in order.
            string[] detectedNames = parser.GetNamespacesFromContent("                 namespace xyz {                     class ClassOne{}                 }\n                 namespace xyz {                     class ClassTwo{}                 }");
            Assert.AreEqual(2, detectedNames.Length);
            Assert.AreEqual("xyz", detectedNames[0]);
            Assert.AreEqual("xyz", detectedNames[1]);
            
        }

        private string osPath(string windowsPath)
        {
            return windowsPath.Replace('\\', Path.DirectorySeparatorChar);
        }

        private string firstNamespace(NamespaceParser parser, string fileContent)
        {
            // Indexing [0] throws when nothing matched, which fails the calling test.
            return parser.GetNamespacesFromContent(fileContent)[0];
        }

        [Test]
        public void NamespaceFromContentWithMultiWordNamespace()
        {
            NamespaceParser parser = new NamespaceParser(@"", string.Empty);

            Assert.AreEqual("xyz.abc.def", firstNamespace(parser, " namespace xyz.abc.def  {"));
            Assert.AreEqual("xyz.abc.def", firstNamespace(parser, "some text goes here \n one line \n  namespace xyz.abc.def  {"));
            Assert.AreEqual("xyz.abc.def", firstNamespace(parser, "some text goes here \n one line \n  namespace xyz.abc.def  \n\n{"));
            // Here the name is on the line after "namespace". The space after the keyword
            // satisfies " +", and the captured "\n" is trimmed.
            Assert.AreEqual("xyz.abc.def", firstNamespace(parser, "some text goes here \n one line \n  namespace \n xyz.abc.def  \n\n{"));
            // The "\r" before each "\n" ends up inside the capture and is removed by Trim. ^ still
            // matches after the "\n".
            Assert.AreEqual("xyz.abc.def", firstNamespace(parser, "some text goes here \n one line \r\n  namespace \r\n xyz.abc.def  \n\n{"));
        }
        
        [Test]
        public void NamespaceFromContentWithNamespaceValueOnASeparateLine()
        {
            NamespaceParser parser = new NamespaceParser(@"", string.Empty);

            Assert.AreEqual("xyz.abc.def", firstNamespace(parser, "some text goes here \n one line \n  namespace \n xyz.abc.def  \n\n{"));
            Assert.AreEqual("xyz.abc.def", firstNamespace(parser, "some text goes here \n one line \r\n  namespace \r\n xyz.abc.def  \n\n{"));
        }
    }
}
