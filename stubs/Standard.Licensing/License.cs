// Stand-in for the Standard.Licensing package, which isn't served here.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Standard.Licensing.Validation;

namespace Standard.Licensing;

public enum LicenseType
{
    Trial,
    Standard
}

public class Customer
{
    public string Name { get; init; }
    public string Email { get; init; }
}

/// <summary>
/// A license is an XML element; its properties are read from it, so a changed file shows in the
/// signature check.
/// </summary>
public class License
{
    internal readonly XElement Xml;

    private License(XElement xml) => Xml = xml;

    public static LicenseBuilder New() => new(new License(new XElement("License")));

    // Whitespace is kept, so the signed text reads back exactly as it was written.
    public static License Load(string text) => new(XElement.Parse(text, LoadOptions.PreserveWhitespace));

    public LicenseType Type => Enum.Parse<LicenseType>(Xml.Element("Type")!.Value);

    /// <summary>
    /// A license made without an expiry never expires.
    /// </summary>
    public DateTime Expiration => Xml.Element("Expiration") is { } expiration
        ? DateTime.Parse(expiration.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime()
        : DateTime.MaxValue;

    public Customer Customer => new()
    {
        Name = Xml.Element("Customer")?.Element("Name")?.Value,
        Email = Xml.Element("Customer")?.Element("Email")?.Value
    };

    public ValidationChain Validate() => new(this);

    public override string ToString() => Xml.ToString(SaveOptions.DisableFormatting);

    /// <summary>
    /// The bytes the signature covers: every element but the signature itself.
    /// </summary>
    internal byte[] SignedData() =>
        Encoding.UTF8.GetBytes(new XElement(Xml.Name, Xml.Elements().Where(e => e.Name != "Signature"))
                                   .ToString(SaveOptions.DisableFormatting));
}

public class LicenseBuilder
{
    private readonly License _license;

    internal LicenseBuilder(License license) => _license = license;

    public LicenseBuilder WithUniqueIdentifier(Guid id) => Set("Id", id.ToString());

    public LicenseBuilder As(LicenseType type) => Set("Type", type.ToString());

    // Kept in UTC so the date means the same moment wherever the file is read.
    public LicenseBuilder ExpiresAt(DateTime date) =>
        Set("Expiration", date.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture));

    public LicenseBuilder LicensedTo(string name, string email) =>
        Set("Customer", new XElement("Name", name), new XElement("Email", email));

    /// <summary>
    /// Signs with the private key, which only opens with the passphrase it was encrypted under.
    /// </summary>
    public License CreateAndSignWithPrivateKey(string privateKey, string passPhrase)
    {
        using var ecdsa = ECDsa.Create();
        ecdsa.ImportEncryptedPkcs8PrivateKey(passPhrase, Convert.FromBase64String(privateKey), out _);
        var signature = ecdsa.SignData(_license.SignedData(), HashAlgorithmName.SHA256);
        return Set("Signature", Convert.ToBase64String(signature))._license;
    }

    private LicenseBuilder Set(string name, params object[] content)
    {
        _license.Xml.Element(name)?.Remove();
        _license.Xml.Add(new XElement(name, content));
        return this;
    }
}
