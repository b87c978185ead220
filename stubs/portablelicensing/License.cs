// Stand-in for Portable.Licensing (not served here): the members that Datenbank DatenSetup calls.
// It reads a licence file's customer and attributes but refuses every licence: the signature
// check always reports a failure, so the program runs as its free edition.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Portable.Licensing
{
    /// <summary>
    /// A licence read from an XML licence file.
    /// </summary>
    public class License
    {
        private License(XElement root)
        {
            var customer = root.Element("Customer");
            this.Customer = new Customer
            {
                Name = (string)customer?.Element("Name"),
                Email = (string)customer?.Element("Email")
            };
            this.AdditionalAttributes = new LicenseAttributes(
                root.Element("AdditionalAttributes")?.Elements("Attribute")
                    .ToDictionary(a => (string)a.Attribute("name"), a => a.Value)
                ?? new Dictionary<string, string>());
        }

        /// <summary>
        /// Gets the licensee.
        /// </summary>
        public Customer Customer { get; }

        /// <summary>
        /// Gets the licence's named attributes.
        /// </summary>
        public LicenseAttributes AdditionalAttributes { get; }

        /// <summary>
        /// Reads a licence from its XML text.
        /// </summary>
        public static License Load(TextReader reader) => new License(XDocument.Load(reader).Root);

        /// <summary>
        /// Starts the validation of this licence.
        /// </summary>
        public LicenseValidation Validate() => new LicenseValidation();
    }

    /// <summary>
    /// The licensee.
    /// </summary>
    public class Customer
    {
        public string Name { get; set; }

        public string Email { get; set; }
    }

    /// <summary>
    /// Named licence attributes.
    /// </summary>
    public class LicenseAttributes
    {
        private readonly Dictionary<string, string> values;

        internal LicenseAttributes(Dictionary<string, string> values) => this.values = values;

        /// <summary>
        /// Returns the attribute's value, or null when the licence does not hold it.
        /// </summary>
        public string Get(string key) => key != null && this.values.TryGetValue(key, out var value) ? value : null;
    }

    /// <summary>
    /// A failed validation step.
    /// </summary>
    public class ValidationFailure
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// The validation chain of a licence.
    /// </summary>
    public class LicenseValidation
    {
        /// <summary>
        /// Adds the signature check against the given public key.
        /// </summary>
        public LicenseValidation Signature(string publicKey) => this;

        /// <summary>
        /// Returns the failures: this stand-in cannot verify a signature, so it refuses every licence.
        /// </summary>
        public IEnumerable<ValidationFailure> AssertValidLicense()
        {
            yield return new ValidationFailure { Message = "The licence signature cannot be verified." };
        }
    }
}

namespace Portable.Licensing.Security.Cryptography
{
    /// <summary>
    /// Key-pair generator; DatenSetup creates one and does not use it.
    /// </summary>
    public class KeyGenerator
    {
        public static KeyGenerator Create() => new KeyGenerator();
    }
}
