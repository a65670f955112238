using System;
using System.Windows;
using UtilitiesWPF;
using UtilitiesWPF.Translations;
using VelmeLio.Analytics;
using VelmeLio.Analytics.GAnalytic;
using VelmeLio.Components;
using VelmeLio.Services;

namespace VelmeLio.Pages
{
    public partial class ProgressPage : PageBase
    {
        /// <summary>
        /// Item is read while the constructor runs (InitializeInstallerService), so it must already
        /// be available when the page is created.
        /// </summary>
        private readonly NetworkService NetworkService = App.NetworkService;
        private InstallerService InstallService;
        private bool IsWaiverAdminRights;
        private bool IsError;

        public ProgressPage()
        {

            NamePage = "Installing";
            InitializeComponent();
            InfoButtonControl = InfoButton;
            ShadowElement = shadow;
            ThemeSwitcherControl = themeSwitcher;
            InitializeInstallerService();
        }

        public override void OnStart()
        {
            base.OnStart();
            InitTexts();
            titleDownloadInstallText.Text = AppText.Text["HeaderDownloadAndIntsall"];
            logoSoft.Source = Item.Logo;
            StartInstallation();
        }

        /// <summary>
        /// Handlers are attached only in the constructor. After this detaches them, this instance
        /// no longer reacts to the service, even if OnStart runs again.
        /// </summary>
        public override void OnStop(bool closing)
        {
            base.OnStop(closing);
            if (InstallService != null)
            {
                InstallService.StateChanged -= OnInstallStateChanged;
                InstallService.ProgressChanged -= OnProgressChanged;
            }
        }

        private void InitializeInstallerService()
        {
            InstallService = new InstallerService(NetworkService, Item);
            InstallService.StateChanged += OnInstallStateChanged;
            InstallService.ProgressChanged += OnProgressChanged;
        }

        /// <summary>
        /// An exception here is logged and shown as an error, where the finish button closes the window.
        /// </summary>
        private async void StartInstallation()
        {
            try
            {
                // Stays disabled until a completed, error or admin-refused state enables it again.
                finishButton.IsEnabled = false;
                commentText.Text = AppText.Text["SecondFooterHint"];
                colorStateEllipse.Fill = (System.Windows.Media.SolidColorBrush)Application.Current.Resources["MainColor"];
                statusImage.Source = (System.Windows.Media.DrawingImage)Application.Current.Resources["WaitImage"];
                await InstallService.StartInstallationAsync();
            }
            catch (Exception ex)
            {
                Logger.Instance.LogError("Installation failed: " + ex.Message);
                StatusErrorDownloadInstall();
            }
        }

        private void OnInstallStateChanged(InstallState state)
        {
            // State changes may come from a non-UI thread. Invoke runs the update on the UI
            // thread, and the raising thread waits until it finishes.
            Dispatcher.Invoke(() =>
            {
                switch (state)
                {
                    case InstallState.WaitingDownload:
                    case InstallState.WaitingInstallation:
                        statusImage.Source = (System.Windows.Media.DrawingImage)Application.Current.Resources["WaitImage"];
                        finishButton.IsEnabled = false;
                        statusText.Text = AppText.Text["Wait"];
                        break;
                    case InstallState.Downloading:
                        statusText.Text = AppText.Text["Downloading"];
                        statusImage.Source = (System.Windows.Media.DrawingImage)Application.Current.Resources["DownloadImage"];
                        break;
                    case InstallState.Instalation:
                        statusText.Text = AppText.Text["Install"];
                        statusImage.Source = (System.Windows.Media.DrawingImage)Application.Current.Resources["WaitImage"];
                        break;
                    // Completion moves on to CompletePage by itself. The button is also set up so
                    // the user can continue if MW is null.
                    case InstallState.InstalationCompleted:
                        colorStateEllipse.Fill = (System.Windows.Media.SolidColorBrush)Application.Current.Resources["MainGreen"];
                        statusImage.Source = (System.Windows.Media.DrawingImage)Application.Current.Resources["CompleteImage"];
                        statusText.Text = AppText.Text["Done"];
                        finishButton.IsEnabled = true;
                        finishButton.Content = AppText.Text["FirstMainButton"];

                        GAnalytics.Happened(Events.PreselectedSoftInstalled(Item.Name));
                        MW?.Open(new CompletePage());
                        break;
                    // A refused admin prompt is not treated as a failure. The button becomes
                    // Retry, and IsError is left unset.
                    case InstallState.WaiverAdminRights:
                        ErrorSetup(false);
                        break;
                    case InstallState.ErrorNotSupportedSystem:
                        GAnalytics.Happened(Events.PreselectedSoftErrorNotSupportedSystem(Item.Name));
                        ErrorSetup(true);
                        statusText.Text = string.Format(AppText.Text["ErrorMSStoreTitle"], Item.Name);
                        commentText.Text = AppText.Text["ErrorMSStoreDescription"];
                        break;
                    case InstallState.ErrorDownload:
                        GAnalytics.Happened(Events.PreselectedSoftErrorDownloading(Item.Name));
                        StatusErrorDownloadInstall();
                        break;
                    case InstallState.ErrorInstallation:
                        GAnalytics.Happened(Events.PreselectedSoftErrorInstalling(Item.Name));
                        StatusErrorDownloadInstall();
                        break;
                }

            });
        }

        
        /// <summary>
        /// Download and install failures share this view: a generic error text with the hint
        /// cleared.
        /// </summary>
        private void StatusErrorDownloadInstall()
        {
            ErrorSetup(true);
            commentText.Text = "";
            statusText.Text = AppText.Text["Error"];
        }

        /// <summary>
        /// true means a final error, where the button closes the window. false means a refused
        /// admin prompt, where the button restarts installation. Both enable the button and show
        /// the red error look.
        /// </summary>
        private void ErrorSetup(bool isError)
        {
            if (isError)
            {
                IsError = true;
                finishButton.Content = AppText.Text["FourMainButton"];
            }
            else
            {
                IsWaiverAdminRights = true;
                statusText.Text = AppText.Text["WaiverAdminRightsTitle"];
                commentText.Text = AppText.Text["WaiverAdminRightsDescription"];
                finishButton.Content = AppText.Text["Retry"];
            }
            finishButton.IsEnabled = true;
            colorStateEllipse.Fill = (System.Windows.Media.SolidColorBrush)Application.Current.Resources["MainRed"];
            statusImage.Source = (System.Windows.Media.DrawingImage)Application.Current.Resources["ErrorImage"];
        }


        private void OnProgressChanged(long downloaded, long total)
        {
            // Ignores a total of zero or less, which avoids dividing by zero when the size is
            // unknown.
            Dispatcher.Invoke(() =>
            {
                if (progressBar != null && total > 0)
                {
                    // The bar runs from 0 to 100. For example, 2,500,000 of 10,000,000 bytes gives
                    // 25.
                    double percentage = ((double)downloaded / total) * 100;
                    progressBar.Value = percentage;
                }
            });
        }

        private void InitTexts()
        {
            headerText.Text = string.Format(AppText.Text["FirstTitle"], Item.Name);
            finishButton.Content = AppText.Text["FirstMainButton"];
        }

        public override bool OnClosed()
        {
            // Once an error has been shown, closing skips HandleClose. Otherwise HandleClose
            // decides.
            return IsError || HandleClose();
        }

        protected override string GetCloseDescription()
        {
            return string.Format(AppText.Text["ThreeWindowCloseDescription"], Item.Name);
        }

        private void finishButton_Click(object sender, RoutedEventArgs e)
        {
            // Retry is checked first. The flag is cleared before restarting, so a second refusal
            // sets it again.
            if (IsWaiverAdminRights)
            {
                GAnalytics.Happened(Events.PreselectedSoftInstallationRestart(Item.Name));
                IsWaiverAdminRights = false;
                StartInstallation();
                return;
            }
            // IsError is never reset, so after any error this button only closes the window.
            if (IsError)
            {
                MW?.Close();
            }
            else if (!(IsWaiverAdminRights || IsError ))
            {
                MW?.Open(new CompletePage());
            }
        }
    }
}
