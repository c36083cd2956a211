/*
 * Keeps the app's configuration and the currently selected product, and raises PropertyChanged
 * whenever either one is replaced so that bound views refresh. It also writes the configuration as
 * JSON to config.json next to the executable when asked.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text.Json;

namespace Lantano.LicenseManager.Common;

public class Settings : INotifyPropertyChanged
{
    private Configuration _config = new();

    public Configuration Config
    {
        get => _config;
        set
        {
            _config = value;
            OnPropertyChanged(nameof(Config));
        }
    }

    /// <summary>
    /// This starts as null until something assigns it, and both license pages check for null before
    /// using it.
    /// </summary>
    private ProductData _currentProduct;

    public ProductData CurrentProduct
    {
        get => _currentProduct;
        set
        {
            _currentProduct = value;
            OnPropertyChanged(nameof(CurrentProduct));
        }
    }

    public void SaveConfig()
    {
        // Only Config is serialized, not CurrentProduct, and any existing file at this path is
        // overwritten.
        string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
        string jsonString = JsonSerializer.Serialize(Config); 
        File.WriteAllText(filePath, jsonString);
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
