/*
 * Code-behind for a product panel bound to App.Settings; its buttons open AddProductWindow for a
 * new product or for a new version of the selected one, or remove the selection.
 */
using Lantano.LicenseManager.Common;
using Lantano.LicenseManager.Windows;
using System.Windows;
using System.Windows.Controls;

namespace Lantano.LicenseManager.Pages;

/// <summary>
/// Interaktionslogik für ProductManagement.xaml
/// </summary>
public partial class ProductManagement : UserControl
{
    public ProductManagement()
    {
        InitializeComponent();
        DataContext = App.Settings;
    }

    private void NewProdBtn_Click(object sender, RoutedEventArgs e) => new AddProductWindow(null).ShowDialog();

    /// <summary>
    /// With no product selected, the null-conditional chain passes null, so this opens the dialog
    /// as the new-product button does.
    /// </summary>
    private void NewVerBtn_Click(object sender, RoutedEventArgs e) => new AddProductWindow(App.Settings?.CurrentProduct?.Name).ShowDialog();

    private void RemoveProd_Click(object sender, RoutedEventArgs e)
    {

        // Removal and saving run only when a product is selected; otherwise an error box appears.
        if (App.Settings?.CurrentProduct is not null)
        {
            App.Settings?.Config.ProductData.Remove(App.Settings?.CurrentProduct);
            App.Settings?.SaveConfig();
            MessageBox.Show("This product was successfully removed!", "License Manager", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        else
        {
            MessageBox.Show("There is no product currently selected!", "License Manager", MessageBoxButton.OK, MessageBoxImage.Error);
        }

    }
}
