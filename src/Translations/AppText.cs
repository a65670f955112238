using System.Collections.Generic;

namespace UtilitiesWPF.Translations
{
    // Тексты интерфейса (английский). {0} - имя устанавливаемой программы
    public static class AppText
    {
        public static Dictionary<string, string> Text = new Dictionary<string, string>
        {
            { "FirstTitle", "{0} setup" },
            { "FirstMainButton", "Install" },
            { "FooterContentBorder", "Skip" },
            { "VersionPreSoft", "Version" },
            { "UpdateDate", "Updated" },
            { "AboutEula", "End User License Agreement" },
            { "AboutPrivacy", "Privacy Policy" },
            { "FirstWindowCloseDescription", "Are you sure you want to cancel the installation of {0}?" },
            { "HeaderDownloadAndIntsall", "Downloading and installing" },
            { "SecondFooterHint", "Please wait, this may take a few minutes." },
            { "Wait", "Waiting..." },
            { "Downloading", "Downloading..." },
            { "Install", "Installing..." },
            { "Done", "Done" },
            { "Error", "Something went wrong. Please try again later." },
            { "ErrorMSStoreTitle", "{0} can't be installed on this system" },
            { "ErrorMSStoreDescription", "Installing from the Microsoft Store needs winget, which this system does not have." },
            { "WaiverAdminRightsTitle", "Administrator rights are required" },
            { "WaiverAdminRightsDescription", "Allow the installer to make changes to your device, then press Retry." },
            { "Retry", "Retry" },
            { "FourMainButton", "Close" },
            { "ThreeWindowCloseDescription", "{0} is still being installed. Are you sure you want to close the window?" },
        };
    }
}
