/*
 * Checks a license file against the selected product. The click handler asks for a .lic file,
 * loads it, and validates its expiration date and its signature against the product's public key.
 * Any failure shows a red invalid status. Success shows green and fills in the expiration,
 * customer name, email and type buttons from the license. Read and parse errors of the listed
 * kinds show the same invalid status.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using Microsoft.Win32;
using Standard.Licensing;
using Standard.Licensing.Validation;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace Lantano.LicenseManager.Pages;

public partial class LicenseValidator
{
    public LicenseValidator()
    {
        InitializeComponent();
    }

    private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
    {
        if (App.Settings?.CurrentProduct != null)
        {
            string publicKey = App.Settings.CurrentProduct?.PublicKey;

            var dialog = new OpenFileDialog
                         {
                             Filter = "License File|*.lic",
                             Title = "Open a License File"
                         };

            // ShowDialog returns a nullable bool, and only an explicit false leaves here.
            if (dialog.ShowDialog() == false) return;

            // A file that can't be read, or isn't license content, fails like a bad signature
            // instead of ending the program.
            try
            {
                License license = License.Load(File.ReadAllText(dialog.FileName));

                // AssertValidLicense yields the validation failures, and any single failure marks
                // the license invalid.
                if (license.Validate()
                           .ExpirationDate()
                           .And()
                           .Signature(publicKey)
                           .AssertValidLicense()
                           .Any())
                {
                    // The fields filled by an earlier valid load are not cleared here, so they
                    // keep their old values.
                    StatusLb.Content = "License invalid!";
                    StatusLb.Foreground = Brushes.Red;
                }
                else
                {
                    StatusLb.Content = "License valid!";
                    StatusLb.Foreground = Brushes.Green;
                    // The F format gives the full date and long time in the current culture's
                    // pattern.
                    Expiration.Content = $"{license.Expiration:F}";
                    Name.Text = license.Customer.Name;
                    Email.Text = license.Customer.Email;

                    // Any type other than Trial or Standard leaves the radio buttons as they were.
                    switch (license.Type)
                    {
                        case LicenseType.Trial:
                            TrialLicense.IsChecked = true;

                            break;
                        case LicenseType.Standard:
                            StandardLicense.IsChecked = true;

                            break;
                    }
                }
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or XmlException or FormatException)
            {
                // Exceptions of other kinds are not caught here and pass on to the caller.
                StatusLb.Content = "License invalid!";
                StatusLb.Foreground = Brushes.Red;
            }
        }
        else
            MessageBox.Show("There is no product currently selected!", "License Manager", MessageBoxButton.OK, MessageBoxImage.Error);
    }
}
