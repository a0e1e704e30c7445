/*
 * Walks a folder tree from the parser's root folder, compares every namespace declared in each .cs
 * file with the namespace implied by that file's folder, and builds a text report of mismatches.
 * VerifyFolder resets the report and counters, then verifyContent recurses through files first and
 * subfolders second. validateNamespaces skips AssemblyInfo files and checks each declared
 * namespace through validateNamespace, which records each mismatch. A summary is then added to the
 * report. Message is only meaningful after VerifyFolder has run.
 */
using System;
using System.IO;
using System.Text;

namespace Namespacer
{
    public class NamespaceConsistencyValidator
    {
        private const string ASSEMBLY_INFO_FILE_NAME = "AssemblyInfo.cs";
        private const string CS_FILE_EXT = "*.cs";
        private NamespaceParser _namespacerParser;
        private bool _caseSensitive;

        private StringBuilder _message;
        private int _numberOfFilesVerified;
        private int _numberOfInvalidNamespaces;

        public NamespaceConsistencyValidator(NamespaceParser namespacerParser, bool caseSensitive)
        {
            _namespacerParser = namespacerParser;
            _caseSensitive = caseSensitive;
            _message = new StringBuilder();
        }

        public bool VerifyFolder()
        {
            // Reset so that a second VerifyFolder call on the same instance does not keep the
            // previous run's text and counts.
            _message.Length = 0;
            _numberOfFilesVerified = 0;
            _numberOfInvalidNamespaces = 0;

            bool result = verifyContent(_namespacerParser.RootFolder);

            addSummaryMessage();

            return result;
        }

        public string Message
        {
            get
            {
                return _message.ToString();
            }
        }

        private bool verifyContent(string startingFolder)
        {
            bool result = true;

            string[] files = Directory.GetFiles(startingFolder, CS_FILE_EXT);

            foreach (string file in files)
            {
                // The non-short-circuit &= keeps checking the remaining files after a failure, so
                // the report lists every mismatch rather than only the first.
                result &= validateNamespaces(file);
            }

            string[] subDirs = Directory.GetDirectories(startingFolder);

            foreach (string dir in subDirs)
            {
                result &= verifyContent(dir);
            }

            return result;
        }

        private bool validateNamespaces(string fileName)
        {
            bool result = true;
            // This is a suffix match, so any file name ending in "AssemblyInfo.cs" is skipped, not
            // only an exact "AssemblyInfo.cs".
            if (!fileName.EndsWith(ASSEMBLY_INFO_FILE_NAME))
            {
                // The file is counted before parsing, so a file with no namespace declaration
                // counts as verified and passes, because result stays true.
                _numberOfFilesVerified++;
                string[] namespaces = _namespacerParser.GetNamespacesFromFile(fileName);
                string expectedNamespace = _namespacerParser.ExpectedNameSpace(fileName);

                foreach (string item in namespaces)
                {
                    result &= validateNamespace(item, expectedNamespace, fileName);
                }
            }

            return result;
        }

        private bool validateNamespace(string actualNamespace, string expectedNamespace, string fileName)
        {
            bool isValid;
            
            if (_caseSensitive)
            {
                isValid = actualNamespace.Equals(expectedNamespace);
            }
            else
            {
                // Uses the current culture, so case-insensitive results follow the culture of the
                // running process.
                isValid = actualNamespace.Equals(expectedNamespace, StringComparison.CurrentCultureIgnoreCase);
            }

            if (!isValid)
            {
                _message.Append(string.Format("\nFile \" {0}\" \n\t\t Actual -   \"{1}\" \n\t\t Expected - \"{2}\"\n", fileName, actualNamespace, expectedNamespace));
                _numberOfInvalidNamespaces++;
            }

            return isValid;
        }

        private void addSummaryMessage()
        {
            string summary;
            
            if (_numberOfInvalidNamespaces > 0)
            {
                // Example: 3 files with 1 mismatch gives "3 files parsed. Of these files, 1
                // namespaces were invalid.", shown both above and below the details.
                summary = string.Format("{0} files parsed. Of these files, {1} namespaces were invalid.", _numberOfFilesVerified, _numberOfInvalidNamespaces);
                
                // Inserting "\n\n" at 0 and then the summary at 0 puts the summary first, followed
                // by a blank line, then the mismatch details.
                _message.Insert(0, "\n\n").Insert(0, summary);
                
                _message.Append("\n\n").Append(summary);
                return;
            }

            summary = string.Format("{0} files parsed. They are all valid.", _numberOfFilesVerified);
            _message.Insert(0, "\n\n").Insert(0, summary);
        }
    }
}
