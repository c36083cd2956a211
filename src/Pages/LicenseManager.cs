/*
 * Builds and signs a license from the form. The click handler reads the name and email, turns the
 * checked type and duration radio buttons into a LicenseType and a day count, and signs the
 * license with the selected product's private key and passphrase. It then saves the license to a
 * .lic file that the user picks. If a choice or the product is missing, an error box is shown and
 * the handler stops before any license is built.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using Standard.Licensing;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace Lantano.LicenseManager.Pages;

public partial class LicenseManager
{
    public LicenseManager()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The checks run in the order type, then duration, then product, so only the first missing one
    /// is reported.
    /// </summary>
    private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
    {
        var name = NameBox.Text;
        var email = EmailBox.Text;

        LicenseType type;
        if (TrialLicense.IsChecked ?? false)
            type = LicenseType.Trial;
        else if (StandardLicense.IsChecked ?? false)
            type = LicenseType.Standard;
        else
        {
            MessageBox.Show("Please select a license type", "License Manager", MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }

        // Years count as whole multiples of 365 days, so 5 years gives 1825 with no leap days, and
        // -1 marks the no-expiry choice.
        int days;
        if (Rb30d.IsChecked ?? false)
            days = 30;
        else if (Rb60d.IsChecked ?? false)
            days = 60;
        else if (Rb90d.IsChecked ?? false)
            days = 90;
        else if (Rb120d.IsChecked ?? false)
            days = 120;
        else if (Rb180d.IsChecked ?? false)
            days = 180;
        else if (Rb1Y.IsChecked ?? false)
            days = 365;
        else if (Rb2Y.IsChecked ?? false)
            days = 730;
        else if (Rb3Y.IsChecked ?? false)
            days = 1095;
        else if (Rb5Y.IsChecked ?? false)
            days = 1825;
        else if (Infinity.IsChecked ?? false)
            days = -1;
        else
        {
            MessageBox.Show("Please select a expires date.", "License Manager", MessageBoxButton.OK, MessageBoxImage.Error);
            return;
        }

        // Since this comes after the form checks, a missing product is reported only once type and
        // duration are both chosen.
        if (App.Settings?.CurrentProduct != null)
        {
            string privateKey = App.Settings.CurrentProduct?.PrivateKey;
            string passPhrase = App.Settings.CurrentProduct?.Phrase;

            License license;
            // This branches on the Infinity button itself rather than on days, so the -1 never
            // reaches ExpiresAt.
            if (Infinity.IsChecked!.Value)
            {
                license = License.New()
                          .WithUniqueIdentifier(Guid.NewGuid())
                          .As(type)
                          .LicensedTo(name, email)
                          .CreateAndSignWithPrivateKey(privateKey, passPhrase);
            }
            else
            {
                // The expiry is local time at the moment of the click plus the chosen days; for
                // example, 90 days means 90 days from that click.
                license = License.New()
                          .WithUniqueIdentifier(Guid.NewGuid())
                          .As(type)
                          .ExpiresAt(DateTime.Now.AddDays(days))
                          .LicensedTo(name, email)
                          .CreateAndSignWithPrivateKey(privateKey, passPhrase);
            }

            var dialog = new SaveFileDialog
                         {
                             Filter = "License File|*.lic",
                             Title = "Save a License File",
                             DefaultExt = "lic"
                         };

            // If the dialog is cancelled, the signed license is discarded and nothing is written.
            if (dialog.ShowDialog() != true) return;

            // Writes the license's ToString text as UTF-8 and replaces any file already at the
            // chosen path.
            File.WriteAllText(dialog.FileName, license.ToString(), Encoding.UTF8);
            MessageBox.Show("License created successfully!", "License Manager", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        else
            MessageBox.Show("There is no product currently selected!", "License Manager", MessageBoxButton.OK, MessageBoxImage.Error);
    }
}
