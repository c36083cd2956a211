// Stand-in for the Standard.Licensing package, which isn't served here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Standard.Licensing.Validation;

/// <summary>
/// Collects checks on a license; AssertValidLicense runs them all and gives back the failures.
/// </summary>
public class ValidationChain
{
    private readonly License _license;
    private readonly List<Func<string>> _checks = [];

    internal ValidationChain(License license) => _license = license;

    public ValidationChain ExpirationDate()
    {
        _checks.Add(() => _license.Expiration > DateTime.Now ? null : "The license has expired.");
        return this;
    }

    public ValidationChain And() => this;

    public ValidationChain Signature(string publicKey)
    {
        _checks.Add(() => HasValidSignature(publicKey) ? null : "The license signature doesn't match.");
        return this;
    }

    /// <summary>
    /// Failures are plain strings here, whereas the real package yields IValidationFailure objects.
    /// </summary>
    public IEnumerable<string> AssertValidLicense() => _checks.Select(check => check()).Where(failure => failure != null).ToList();

    private bool HasValidSignature(string publicKey)
    {
        if (_license.Xml.Element("Signature")?.Value is not { } signature) return false;
        using var ecdsa = ECDsa.Create();
        ecdsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(publicKey), out _);
        return ecdsa.VerifyData(_license.SignedData(), Convert.FromBase64String(signature), HashAlgorithmName.SHA256);
    }
}
