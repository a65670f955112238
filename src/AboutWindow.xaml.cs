using System.Windows;
using UtilitiesWPF.Translations;
using VelmeLio.Analytics;
using VelmeLio.Analytics.GAnalytic;
using VelmeLio.Browsers;

namespace VelmeLio
{
    // Окно "О программе": имя, версия, лицензия и политика конфиденциальности
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            Title = nameText.Text = App.Config.App["nickname"];
            versionText.Text = $"{AppText.Text["VersionPreSoft"]}: {App.Config.App.AppVersion}";
            eulaLink.Inlines.Add(AppText.Text["AboutEula"]);
            privacyLink.Inlines.Add(AppText.Text["AboutPrivacy"]);
            closeButton.Content = AppText.Text["FourMainButton"];
        }

        private void eulaLink_Click(object sender, RoutedEventArgs e)
        {
            GAnalytics.Happened(Events.EULAAbout);
            ProcessHelper.OpenBrowser(App.Config.Api.Urls?.Web?.Eula);
        }

        private void privacyLink_Click(object sender, RoutedEventArgs e)
        {
            GAnalytics.Happened(Events.PrivacyAbout);
            ProcessHelper.OpenBrowser(App.Config.Api.Urls?.Web?.PrivacyPolice);
        }

        private void closeButton_Click(object sender, RoutedEventArgs e) => Close();
    }
}
