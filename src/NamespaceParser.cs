/*
 * Works out the namespace a file should have from its folder path relative to a root folder,
 * optionally prefixed by a parent namespace, and extracts the namespaces a file actually declares
 * with a regular expression. The constructor makes sure the root ends with a directory separator,
 * so that ExpectedNameSpace's index arithmetic starts exactly after the root.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;

namespace Namespacer
{
    public class NamespaceParser
    {
        private const string REGEX_GROUP_NAME = "NAMESPACE_GROUP";
        /// <summary>
        /// With Multiline, ^ matches at every line start. Only spaces may precede "namespace", and
        /// at least one space must follow it. The group then takes everything up to the first '{'
        /// or ';', including line breaks, so a name on the next line is still captured.
        /// </summary>
        private const string NAMESPACE_REGEX_SCRIPT = @"^ *namespace +(?<NAMESPACE_GROUP>[^{;]+){1}";

        private static readonly Regex NAMESPACE_REGEX_OBJECT = new Regex(NAMESPACE_REGEX_SCRIPT, RegexOptions.Multiline | RegexOptions.Compiled);

        private string _rootFolder;
        private string _parentNamespace;
 
        /// <summary>
        /// Instance field initializers run before the constructor body, so this value is already
        /// set when the constructor calls addDirectorySeparator.
        /// </summary>
        private readonly string DIR_SEPARATOR_STRING = Path.DirectorySeparatorChar.ToString();

        public NamespaceParser(string rootFolder, string parentNamespace)
        {
            _rootFolder = addDirectorySeparator(rootFolder);
            _parentNamespace = parentNamespace;
        }

        public string RootFolder
        {
            get
            {
                return _rootFolder;
            }
        }

        //given the root folder of "c:\projects\Code\src\" and a file name: "c:\projects\Code\src\Movies\Commands\Move.cs", this method returns "Movies.Commands"
        public string ExpectedNameSpace(string fileName)
        {
            // using previous example "c:\projects\Code\src\Movies\Commands\Move.cs"
            int classfileStart = fileName.IndexOf(RootFolder) + RootFolder.Length; // --> right after "c:\projects\Code\src\"
            // If the file sits directly in the root, e.g. root "C:\src\" (length 7) and file
            // "C:\src\A.cs", start is 7 and the last separator is at 6, so startToEnd is -1 and
            // the empty-namespace branch is taken.
            int classfileEnd = fileName.LastIndexOf(Path.DirectorySeparatorChar);  // --> before "Move.cs"
            int startToEnd = classfileEnd - classfileStart;

            if (startToEnd <= 0)
            {
                return addParent(string.Empty);
            }

            string justTheNamespaceFolder = fileName.Substring(classfileStart, startToEnd); // --> "Movies\Commands"
            string expectedNamespace = justTheNamespaceFolder.Replace(DIR_SEPARATOR_STRING, "."); // --> "Movies.Commands"

            return addParent(expectedNamespace);
        }

        public string[] GetNamespacesFromFile(string fileName)
        {
            return GetNamespacesFromContent(File.ReadAllText(fileName));
        }

        public string[] GetNamespacesFromContent(string fileContent)
        {
            MatchCollection matchers = NAMESPACE_REGEX_OBJECT.Matches(fileContent);

            ArrayList collectionOfMatches = new ArrayList();

            foreach (Match matched in matchers)
            {
                // Trim strips the trailing spaces and any line breaks captured before the '{'.
                collectionOfMatches.Add((matched.Groups[REGEX_GROUP_NAME]).ToString().Trim());
            }

            return (string[])collectionOfMatches.ToArray(typeof(string));            
        }

        private string addDirectorySeparator(string folder)
        {
            if (!folder.EndsWith(DIR_SEPARATOR_STRING))
            {
                return folder + DIR_SEPARATOR_STRING;                
            }
            return folder;
        }

        private string addParent(string expectedNamespace)
        {
            // If we have a parent qualifier for our namespace
            if (!string.IsNullOrEmpty(_parentNamespace))
            {
                // We'll need to give our namespace a qualifier
                string qualifier = expectedNamespace.Length > 0 ? ("." + expectedNamespace) : string.Empty;

                // Our new expected namespace should be: <parentNameSpace>.<namespace>
                expectedNamespace = _parentNamespace + qualifier;   
            }

            return expectedNamespace;
        }
    }
}
