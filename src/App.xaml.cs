/*
 * Loads the shared configuration from config.json beside the executable into the static Settings
 * field, then shows the main window modally.
 */
using Lantano.LicenseManager.Common;
using System;
using System.IO;
using System.Text.Json;
using System.Windows;

namespace Lantano.LicenseManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static Settings Settings;

        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            Settings = new Settings();

            var configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
            if (!File.Exists(configPath))
            {
                // ReadAllText below throws FileNotFoundException if this call leaves no file at
                // configPath.
                Settings.SaveConfig();
            }

            string json = File.ReadAllText(configPath);
            if (string.IsNullOrEmpty(json))
            {
                if (Settings.Config.ProductData == null) Settings.Config.ProductData = [];
            }
            else
            {
                // Replaces the newly constructed Config entirely, so a non-empty file discards the
                // defaults from new Settings().
                Settings.Config = JsonSerializer.Deserialize<Configuration>(json)!;
            }

            var window = new MainWindow();
            window.ShowDialog();
        }
    }
}
