/*
 * The main window's behavior comes from its XAML; the code-behind only builds the component tree.
 */
using System.Text.Json;
using System.Windows;

namespace Lantano.LicenseManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constructors and Destructors

        public MainWindow()
        {
            InitializeComponent();
        }

        #endregion
    }
}
