using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Imaging;
using UtilitiesWPF.Translations;
using VelmeLio.Analytics;
using VelmeLio.Analytics.GAnalytic;
using VelmeLio.Components;
using VelmeLio.MSStore;
using VelmeLio.Offers;
using VelmeLio.Pages;
using VelmeLio.Services;
using VelmeLio.WColors;

namespace VelmeLio
{
    public partial class App : Application
    {
        public static AppConfiguration Config;
        public static NetworkService NetworkService = new NetworkService();
        public static ContentItem Item;

        /// <summary>
        /// Settings, then the server's config, then the software item. A failed load is logged,
        /// shown as an error and ends the program.
        /// </summary>
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            try
            {
                Config = new AppConfiguration(e.Args, Process.GetCurrentProcess().ProcessName);
                Config.Api = await NetworkService.GetJsonAsync<ApiConfig>($"{Config.App["server"]}?ap={Config.App["ap"]}");

                GAnalytics.Init(NetworkService, Config.App["analytics"], Config.Api.Distr?.CustomAtr);
                GAnalytics.Happened(Events.StartApp(Environment.Is64BitOperatingSystem ? "x64" : "x86"));
                GAnalytics.Happened(Events.Version(Config.App.AppVersion.ToString()));

                var soft = Config.App["soft"];
                try
                {
                    Item = await NetworkService.GetJsonAsync<ContentItem>($"{Config.Api.Urls.Api.Software}/{soft}");
                }
                catch
                {
                    GAnalytics.Happened(Events.PreselectedSoftIdMissing(soft));
                    throw;
                }
                Item.TypeInstaller = string.IsNullOrEmpty(Item.WinGetId) ? TypeSoftDistrInstaller.Distr : TypeSoftDistrInstaller.MSStore;
                if (!string.IsNullOrEmpty(Item.LogoUrl)) Item.Logo = new BitmapImage(new Uri(Item.LogoUrl));

                if (!string.IsNullOrEmpty(Config.Api.Urls.Api.Offers))
                    StartSoftPage.OfferSystem = new OfferSystem(NetworkService, Config.Api);

                ThemeColors.Apply(Config.App["style"] == "dark" ? Theme.Dark : Theme.Light);
                var window = new MainWindow();
                MainWindow = window;
                window.Show();
                window.Open(new StartSoftPage());
            }
            catch (Exception ex)
            {
                Logger.Instance.LogError("Start failed: " + ex.Message);
                MessageBox.Show(AppText.Text["Error"], Config?.App["nickname"], MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown();
            }
        }
    }
}
