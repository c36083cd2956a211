/*
 * Holds the saved list of product entries, each a set of string fields, plus a numeric version.
 */
using System.Collections.ObjectModel;

namespace Lantano.LicenseManager.Common;

public class Configuration
{
    /// <summary>
    /// Starts empty rather than null, and being observable lets bound views see additions and
    /// removals.
    /// </summary>
    public ObservableCollection<ProductData> ProductData { get; set; } = [];

    public double Version = 1.1;
}

public class ProductData
{
    public string DisplayName { get; set; }
    public string Name { get; set; }
    public string Version { get; set; }
    public string PrivateKey { get; set; }
    public string PublicKey { get; set; }
    public string Phrase { get; set; }
}
