using System;
using System.Text;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Base32 text form (RFC 4648 alphabet) of the encrypted barcode data in RSAFunctions, so that
    /// the bytes fit into a barcode as plain letters and digits.
    /// </summary>
    public static class Base32
    {
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        /// <summary>
        /// Five bits per character; with padding the text is filled up with '=' to a multiple of
        /// eight characters.
        /// </summary>
        public static string Encode(byte[] data, bool padding)
        {
            var result = new StringBuilder();
            int buffer = 0;
            int bits = 0;
            foreach (byte b in data)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    bits -= 5;
                    result.Append(Alphabet[(buffer >> bits) & 31]);
                }
            }
            if (bits > 0)
            {
                result.Append(Alphabet[(buffer << (5 - bits)) & 31]);
            }
            while (padding && result.Length % 8 != 0)
            {
                result.Append('=');
            }
            return result.ToString();
        }

        /// <summary>
        /// Reads text written by Encode, with or without padding and in either case; throws a
        /// FormatException on any other character.
        /// </summary>
        public static byte[] Decode(string text)
        {
            string daten = text.TrimEnd('=').ToUpperInvariant();
            var result = new byte[daten.Length * 5 / 8];
            int buffer = 0;
            int bits = 0;
            int index = 0;
            foreach (char c in daten)
            {
                int value = Alphabet.IndexOf(c);
                if (value < 0)
                {
                    throw new FormatException("Kein Base32-Zeichen: " + c);
                }
                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    bits -= 8;
                    result[index++] = (byte)(buffer >> bits);
                }
            }
            return result;
        }
    }
}
