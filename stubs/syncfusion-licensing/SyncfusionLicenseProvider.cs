// Stand-in for Syncfusion.Licensing, written from the program's callers (RegisterLicense(string) only).
// It keeps the key and checks nothing.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        private static string registeredKey;

        public static void RegisterLicense(string key)
        {
            registeredKey = key;
        }
    }
}
