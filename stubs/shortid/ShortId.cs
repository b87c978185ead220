// Stand-in for the shortid package (not served here): the one call that Entitaeten KeyBarcode makes,
// handed on to the served Nanoid package.
using NanoidDotNet;

namespace shortid
{
    /// <summary>
    /// Random short ids for barcodes and sync tokens.
    /// </summary>
    public static class ShortId
    {
        private const string Letters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string Numbers = "0123456789";
        private const string Specials = "-_";

        /// <summary>
        /// Returns a random id of the given length from the letters, plus digits and "-_" when
        /// asked for.
        /// </summary>
        public static string Generate(bool useNumbers, bool useSpecial, int length)
        {
            string alphabet = Letters + (useNumbers ? Numbers : "") + (useSpecial ? Specials : "");
            return Nanoid.Generate(alphabet, length);
        }
    }
}
