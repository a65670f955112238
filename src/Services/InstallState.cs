namespace VelmeLio.Services
{
    // Состояния установки, которые показывает ProgressPage
    public enum InstallState
    {
        WaitingDownload,
        Downloading,
        WaitingInstallation,
        Instalation,
        InstalationCompleted,
        WaiverAdminRights,
        ErrorDownload,
        ErrorInstallation,
        ErrorNotSupportedSystem,
    }
}
