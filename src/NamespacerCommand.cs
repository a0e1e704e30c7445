/*
 * Turns command-line arguments into a base folder, an optional parent namespace and a
 * case-sensitivity flag, then builds the parser and validator from them. ParseParameters must run
 * before Verify, which relies on the validator created there. VerifyMessage returns an empty
 * string until that validator exists.
 */
using System;
using System.Collections;
using System.IO;

namespace NameSpacer
{
    public class NamespacerCommand
    {
        public void ParseParameters(string[] args)
        {
            _baseFolder = ".";
            _parentNamespace = string.Empty;
            // "-i" is an exact match anywhere in the array, and it is removed before positional
            // reading, so it can appear in any position without being taken as a folder or
            // namespace.
            _caseSensitive = !wasCaseInsensitivityIndicated(args);

            string[] parameters = stripDashI(args);

            if (parameters.Length > 0)
            {
                _baseFolder = parameters[0];
                // Arguments beyond the second positional one are ignored.
                _parentNamespace = parameters.Length > 1 ? parameters[1] : _parentNamespace;
            }

            // If the folder does not exist, the exception is thrown before the parser and
            // validator are built, but BaseFolder already reports the bad path.
            if (!Directory.Exists(_baseFolder))
            {
                throw new Exception(string.Format("Folder '{0}' does not exist", _baseFolder));
            }

            _namespacerParser = new Namespacer.NamespaceParser(BaseFolder, _parentNamespace);
            _validator = new Namespacer.NamespaceConsistencyValidator(_namespacerParser, _caseSensitive);
        }

        private string[] stripDashI(string[] args)
        {
            ArrayList arrayList = new ArrayList(); 

            Array.ForEach(args, (item) => {if (!"-i".Equals(item)) {arrayList.Add(item);} });

            return (string[])arrayList.ToArray(typeof(string));
        }

        private bool wasCaseInsensitivityIndicated(string[] args)
        {
            // Array.Find returns null when nothing matches, and the matched element is the
            // non-null "-i" itself.
            return (null != Array.Find(args, (item) => { return "-i".Equals(item); }));
        }

        public string BaseFolder
        {
            get
            {
                return _baseFolder;
            }
        }

        public string ParentNamespace
        {
            get
            {
                return _parentNamespace;
            }
        }

        public bool CaseSensitive
        {
            get
            {
                return _caseSensitive;
            }
        }

        public bool Verify()
        {
            return _validator.VerifyFolder();
        }

        public string VerifyMessage()
        {
            // The null check lets Main's finally block call this even when ParseParameters threw
            // before the validator was created.
            return _validator == null ? string.Empty : _validator.Message;
        }

        /// <summary>
        /// Prints the resolved settings as well as the usage line. BaseFolder is shown as given,
        /// without the separator the parser appends.
        /// </summary>
        public void printUsageNote()
        {
            Console.Out.WriteLine("NamespaceVerifier <baseFolder> <FolderPrefixToBeAssumed> <-i>");
            Console.Out.WriteLine("RootFolder: " + BaseFolder);
            Console.Out.WriteLine("ParentNamespace: " + _parentNamespace);
            Console.Out.WriteLine("CaseSensitive: " + _caseSensitive + "\n\n");
        }
 
        private string _baseFolder;
        private string _parentNamespace;
        private bool _caseSensitive;

        private Namespacer.NamespaceConsistencyValidator _validator;
        private Namespacer.NamespaceParser _namespacerParser;


    }
}
