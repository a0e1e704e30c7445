/*
 * Program entry point: parses arguments, prints the settings, verifies, and returns 0 on success
 * or 1 on any exception. A failed verification is turned into an exception so it takes the same
 * error path. The finally block always prints the validator report after any error line.
 */
using System;
using NameSpacer;

namespace Namespacer
{
    public class NamespacerFacade
    {
        public static int Main(string[] args)
        {
            NamespacerCommand namespacer = new NamespacerCommand();

            try
            {
                namespacer.ParseParameters(args);
                
                namespacer.printUsageNote();

                if (!namespacer.Verify())
                {
                    throw new Exception("VerificationFailed");
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Namespacer for " + namespacer.BaseFolder + " failed.\n" + e.Message);
                return 1;
            }
            finally
            {
                Console.Out.WriteLine(namespacer.VerifyMessage());
            }
        }
    }
}
