using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VelmeLio.Analytics;
using VelmeLio.Analytics.GAnalytic;
using VelmeLio.Components;
using VelmeLio.MSStore;

namespace VelmeLio.Services
{
    // Загрузка и установка выбранной программы
    public class InstallerService
    {
        private const int ErrorCancelled = 1223;

        private readonly NetworkService NetworkService;
        private readonly ContentItem Item;

        /// <summary>
        /// Set once the download succeeded, so a Retry goes straight to installing.
        /// </summary>
        private string DownloadedFile;

        public event Action<InstallState> StateChanged;
        public event Action<long, long> ProgressChanged;

        public InstallerService(NetworkService networkService, ContentItem item)
        {
            NetworkService = networkService;
            Item = item;
        }

        public Task StartInstallationAsync() =>
            Item.TypeInstaller == TypeSoftDistrInstaller.MSStore ? InstallFromStoreAsync() : InstallDistrAsync();

        private async Task InstallDistrAsync()
        {
            if (DownloadedFile == null)
            {
                StateChanged?.Invoke(InstallState.WaitingDownload);
                try
                {
                    var distrs = await NetworkService.GetJsonAsync<List<ContentDistrs>>($"{App.Config.Api.Urls.Api.SoftwareDistrs}?software_id={Item.ID}");
                    // No distribution for this item throws here and counts as a failed download.
                    var distr = distrs.First(d => d.SoftwareID == Item.ID);
                    StateChanged?.Invoke(InstallState.Downloading);
                    var path = Path.Combine(Path.GetTempPath(), distr.NameFile);
                    await NetworkService.DownloadFileAsync(distr.Url, path, (downloaded, total) =>
                        ProgressChanged?.Invoke(downloaded, total > 0 ? total : distr.Size ?? 0));
                    DownloadedFile = path;
                }
                catch (Exception ex)
                {
                    Logger.Instance.LogError("Download failed: " + ex.Message);
                    StateChanged?.Invoke(InstallState.ErrorDownload);
                    return;
                }
            }

            StateChanged?.Invoke(InstallState.WaitingInstallation);
            Process process;
            try
            {
                process = Process.Start(new ProcessStartInfo(DownloadedFile, Item.GetArgs(App.Config.App.Mark("silent")))
                {
                    UseShellExecute = true,
                    Verb = "runas",
                });
            }
            catch (Win32Exception ex) when (ex.NativeErrorCode == ErrorCancelled)
            {
                Logger.Instance.LogInfo("Admin rights refused");
                StateChanged?.Invoke(InstallState.WaiverAdminRights);
                return;
            }
            catch (Exception ex)
            {
                Logger.Instance.LogError("Installer not started: " + ex.Message);
                StateChanged?.Invoke(InstallState.ErrorInstallation);
                return;
            }

            if (!await WaitInstalledAsync(process))
                StateChanged?.Invoke(InstallState.ErrorInstallation);
        }

        private async Task InstallFromStoreAsync()
        {
            StateChanged?.Invoke(InstallState.WaitingInstallation);
            Process process;
            try
            {
                process = Process.Start(new ProcessStartInfo("winget", $"install --id {Item.WinGetId} --source msstore --silent --accept-package-agreements --accept-source-agreements")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                });
            }
            catch (Exception ex)
            {
                Logger.Instance.LogError("winget not started: " + ex.Message);
                StateChanged?.Invoke(InstallState.ErrorNotSupportedSystem);
                return;
            }

            if (!await WaitInstalledAsync(process))
            {
                GAnalytics.Happened(Events.WinGetErrorEvent(Item.Name));
                StateChanged?.Invoke(InstallState.ErrorInstallation);
            }
        }

        /// <summary>
        /// Waits for the installer. Exit code 0 runs the accepted offers' scripts and completes;
        /// any other code returns false.
        /// </summary>
        private async Task<bool> WaitInstalledAsync(Process process)
        {
            StateChanged?.Invoke(InstallState.Instalation);
            await Task.Run(() => process.WaitForExit());
            Logger.Instance.LogInfo("Installer exit code: " + process.ExitCode);
            if (process.ExitCode != 0) return false;
            ScriptService.RunAll();
            StateChanged?.Invoke(InstallState.InstalationCompleted);
            return true;
        }
    }
}
