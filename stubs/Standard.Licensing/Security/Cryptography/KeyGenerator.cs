// Stand-in for the Standard.Licensing package, which isn't served here.
using System;
using System.Security.Cryptography;

namespace Standard.Licensing.Security.Cryptography;

public class KeyGenerator
{
    public static KeyGenerator Create() => new();

    public KeyPair GenerateKeyPair() => new(ECDsa.Create(ECCurve.NamedCurves.nistP256));
}

/// <summary>
/// Both keys come out as base64 text, so they fit into config.json.
/// </summary>
public class KeyPair
{
    private readonly ECDsa _key;

    internal KeyPair(ECDsa key) => _key = key;

    public string ToEncryptedPrivateKeyString(string passPhrase) =>
        Convert.ToBase64String(_key.ExportEncryptedPkcs8PrivateKey(passPhrase,
            new PbeParameters(PbeEncryptionAlgorithm.Aes256Cbc, HashAlgorithmName.SHA256, 100_000)));

    public string ToPublicKeyString() => Convert.ToBase64String(_key.ExportSubjectPublicKeyInfo());
}
