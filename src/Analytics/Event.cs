/*
 * Builds the analytics events the app reports. Each Event carries a name and a one-entry parameter
 * dictionary, and serializes to the keys "name" and "params". Events is a set of fixed-name
 * factories that all go through four builders. The builders differ only in the parameter key they
 * use ("Name", "Parameter" or "Screen") and in whether the value is normalized first. Every
 * factory call returns a new Event and a new dictionary, so a caller may change one without
 * affecting others.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using VelmeLio.Helpers;

namespace VelmeLio.Analytics
{
    [DataContract]
    public class Event
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// EmitDefaultValue = false leaves "params" out of the serialized output when Params is
        /// null. Every builder below sets it, so only an Event constructed directly can lack it.
        /// </summary>
        [DataMember(Name = "params", EmitDefaultValue = false)]
        public Dictionary<string, string> Params { get; set; }
    }

    public static class Events
    {
        public static Event StartApp(string arch) => EventParameter("Wrapper_launched", arch);
        public static Event Version(string vers) => EventParameter("Wrapper_version", vers);
        public static Event ScreenShown(string value) => EventScreen("Shown_screen", value);

        public static Event ClosePage(string name) => EventScreen("Close", name);
        public static Event CloseWinShownPage(string name) => EventScreen("Closing_window_shown", name);
        public static Event CloseWinContinuePage(string name) => EventScreen("Closing_window_continue", name);
        public static Event CloseWinStopPage(string name) => EventScreen("Closing_window_stop", name);

        public static Event PreselectedSoftShown(string soft) => EventNameTr("Preselected_soft_shown", soft);
        public static Event PreselectedSoftInstalled(string soft) => EventNameTr("Preselected_soft_installed", soft); 
        public static Event PreselectedSoftErrorDownloading(string soft) => EventNameTr("Preselected_soft_error_downloading", soft);
        public static Event PreselectedSoftErrorInstalling(string soft) => EventNameTr("Preselected_soft_error_installing", soft);
        public static Event PreselectedSoftErrorNotSupportedSystem(string soft) => EventNameTr("Preselected_soft_error_not_supported_system", soft);
        public static Event PreselectedSoftInstallationRestart(string soft) => EventNameTr("Preselected_soft_installation_restart", soft);
        /// <summary>
        /// Unlike the other preselected-software events, the id is sent unchanged under the
        /// "Parameter" key rather than normalized under "Name".
        /// </summary>
        public static Event PreselectedSoftIdMissing(string id) => EventParameter("Preselected_soft_id_missing", id);

        public static Event PreOfferShown(string soft) => EventNameTr("Offer_preselected_shown", soft);
        public static Event PreOfferAccept(string soft) => EventNameTr("Offer_preselected_accepted", soft);
        public static Event PreOfferDecline(string soft) => EventNameTr("Offer_preselected_declined", soft);

        public static Event OfferShown(string soft) => EventNameTr("Offer_shown", soft);
        public static Event OfferAccept(string soft) => EventNameTr("Offer_accepted", soft);
        public static Event OfferDecline(string soft) => EventNameTr("Offer_declined", soft);
        public static Event OfferInstalled(string soft) => EventNameTr("Offer_start_install", soft);

        public static Event OfferSkipAll() => EventName("Offer_skip_all", "true");

        /// <summary>
        /// These are properties, not fields, so each read builds a fresh Event rather than sharing
        /// one instance.
        /// </summary>
        public static Event EULAAbout => EventParameter("EULA", "About_window");
        public static Event PrivacyAbout => EventParameter("Privacy", "About_window");

        public static Event WinGetErrorEvent(string nameSoft) => EventNameTr("Winget_error", nameSoft);

        /// <summary>
        /// The bool becomes the text value: true gives {"Name": "Dark"} and false gives {"Name":
        /// "Light"}.
        /// </summary>
        public static Event SetTheme(bool isDark) => EventName("Set_Theme", isDark ? "Dark" : "Light");

        public static Event EventName(string eventName, string value) => new Event { Name = eventName, Params = NamePar(value) };
        /// <summary>
        /// Before storing the value under "Name", passes it through StringHelper.Remove with space
        /// and hyphen and then through StringHelper.TranslateFirstNumberToWord. Every offer,
        /// preselected-software and WinGet error event uses this path.
        /// </summary>
        public static Event EventNameTr(string eventName, string value) => new Event { Name = eventName, Params = NamePar(StringHelper.TranslateFirstNumberToWord(StringHelper.Remove(value, new[] { ' ', '-' }))) };
        public static Event EventParameter(string eventName, string value) => new Event { Name = eventName, Params = Parameter(value) };
        public static Event EventScreen(string eventName, string value) => new Event { Name = eventName, Params = Screen(value) };
        public static Dictionary<string, string> NamePar(string value) => new Dictionary<string, string> { { "Name", value } };
        public static Dictionary<string, string> Parameter(string value) => new Dictionary<string, string> { { "Parameter", value } };
        public static Dictionary<string, string> Screen(string value) => new Dictionary<string, string> { { "Screen", value } };
    }
}
