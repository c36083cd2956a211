using Lantano.LicenseManager.Common;
using Standard.Licensing.Security.Cryptography;
using System.Windows;

namespace Lantano.LicenseManager.Windows;

public partial class AddProductWindow : Window
{
    /// <summary>
    /// A name presets the dialog for a new version of that product; null starts a new product.
    /// </summary>
    public AddProductWindow(string name)
    {
        InitializeComponent();
        NameBox.Text = name;
    }

    private void CreateBtn_Click(object sender, RoutedEventArgs e)
    {
        // Each product or version gets its own key pair, the private key encrypted under its phrase.
        var keyPair = KeyGenerator.Create().GenerateKeyPair();
        // Adding to the observable list refreshes the products page.
        App.Settings.Config.ProductData.Add(new ProductData
        {
            DisplayName = DisplayNameBox.Text,
            Name = NameBox.Text,
            Version = VersionBox.Text,
            PrivateKey = keyPair.ToEncryptedPrivateKeyString(PhraseBox.Text),
            PublicKey = keyPair.ToPublicKeyString(),
            Phrase = PhraseBox.Text
        });
        App.Settings.SaveConfig();
        Close();
    }
}
