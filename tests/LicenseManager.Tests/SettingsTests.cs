/*
 * Round-trips the product list through config.json: two entries are added to a fresh Settings and
 * saved, then the file in the application base directory is deserialized as Configuration and
 * compared field by field with what was saved.
 */
using System;
using System.IO;
using System.Text.Json;
using Lantano.LicenseManager.Common;
using Xunit;

namespace Lantano.LicenseManager.Tests;

public class SettingsTests
{
    /// <summary>
    /// Start, new product, new version and remove all rest on config.json reading back what was
    /// saved.
    /// </summary>
    [Fact]
    public void SavedConfigReadsBackEveryProductField()
    {
        var settings = new Settings();
        settings.Config.ProductData.Add(new ProductData
        {
            DisplayName = "Editor", Name = "editor", Version = "1.0",
            PrivateKey = "private-1", PublicKey = "public-1", Phrase = "phrase-1"
        });
        // Same Name as the first entry with another Version, so saving must keep both entries
        // rather than merge them by name.
        settings.Config.ProductData.Add(new ProductData
        {
            DisplayName = "Editor Pro", Name = "editor", Version = "2.0",
            PrivateKey = "private-2", PublicKey = "public-2", Phrase = "phrase-2"
        });

        settings.SaveConfig();

        // The same read as App_OnStartup.
        var json = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json"));
        var loaded = JsonSerializer.Deserialize<Configuration>(json)!;
        Assert.Equal(2, loaded.ProductData.Count);
        // Saved and read entries are paired by index, so their order must also survive the round
        // trip.
        for (var i = 0; i < 2; i++)
        {
            var saved = settings.Config.ProductData[i];
            var read = loaded.ProductData[i];
            Assert.Equal(
                (saved.DisplayName, saved.Name, saved.Version, saved.PrivateKey, saved.PublicKey, saved.Phrase),
                (read.DisplayName, read.Name, read.Version, read.PrivateKey, read.PublicKey, read.Phrase));
        }
    }
}
