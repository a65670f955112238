/*
 * Describes an installable software offer as received from the server, with helper types for its
 * URLs and a registry key. JSON fields map onto properties through their DataMember names.
 * TypeInstaller, Icon and Logo are not serialized and are filled by other code. UpdateDate,
 * BigIcon and GetArgs derive display and install values from these properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using VelmeLio.MSStore;

namespace VelmeLio.Components
{
    [DataContract]
    public class Regkeys
    {
        [DataMember(Name = "key-to-find")]
        public string Key { get; set; }
    }

    [DataContract]
    public class Urls
    {
        [DataMember(Name = "eula")]
        public string Eula { get; set; }
        [DataMember(Name = "home")]
        public string Home { get; set; }
        [DataMember(Name = "privacy")]
        public string Privacy { get; set; }
    }

    // Предложение об установке
    [DataContract]
    public class ContentItem : INotifyPropertyChanged
    {

        #region Properties
        [DataMember(Name = "id")]
        public uint ID { set; get; }

        [DataMember(Name = "name")]
        public string Name { set; get; }

        [DataMember(Name = "slug")]
        public string Slug { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "license")]
        public string License { get; set; }

        [DataMember(Name = "category")]
        public string Category { get; set; }

        /// <summary>
        /// The JSON names are crossed here: "lead" fills Description and "description" fills
        /// Marketing.
        /// </summary>
        [DataMember(Name = "lead")]
        public string Description { get; set; }

        [DataMember(Name = "description")]
        public string Marketing { get; set; }

        [DataMember(Name = "icon")]
        public string ImageUrl { get; set; }

        [DataMember(Name = "logo")]
        public string LogoUrl { set; get; }

        [DataMember(Name = "args")]
        public string Args { set; get; }

        [DataMember(Name = "install_switches")]
        public string SilentArgs { set; get; }

        [DataMember(Name = "version_updated_at")]
        public string UpdateAt { get; set; }

        [DataMember(Name = "sync_mode")]
        public string SyncMode { get; set; }

        [DataMember(Name = "winget_package_id")]
        public string WinGetId { get; set; }

        [DataMember(Name = "regkey_path")]
        public string RegKeys { get; set; }

        [DataMember(Name = "powershell_app_id")]
        public string PowShellAppId { get; set; }

        [DataMember(Name = "urls")]
        public Urls Urls { get; set; }

        /// <summary>
        /// Not part of the JSON; other code sets it after loading.
        /// </summary>
        public TypeSoftDistrInstaller TypeInstaller { set; get; }

        /// <summary>
        /// Parses UpdateAt with the current culture and formats it as a short date, so the text
        /// depends on regional settings. An empty or null value gives an empty string. Text that
        /// DateTime.Parse cannot read throws FormatException on every read.
        /// </summary>
        public string UpdateDate => string.IsNullOrEmpty(UpdateAt) ? string.Empty : DateTime.Parse(UpdateAt).ToString("d");
        public BitmapImage Icon { set; get; }
        public BitmapImage Logo { set; get; }
        #endregion

        /// <summary>
        /// Prefers the logo and falls back to the icon. It is null only when both are null.
        /// </summary>
        public BitmapImage BigIcon => Logo ?? Icon;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the caller's member name when prop is omitted, so a property
        /// setter can call this without arguments.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        // Аргументы командной строки для установки программы
        public string GetArgs(bool silent)
        {
            // Returns install_switches when silent, else args, or an empty string when the server sent none.
            return (silent ? SilentArgs : Args) ?? string.Empty;
        }
    }
}
