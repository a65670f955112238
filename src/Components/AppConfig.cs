/*
 * Holds the configuration types. ApiConfig and its nested classes mirror the JSON config fetched
 * from the server, and AppConfig.Config is the built-in default parameter set. Configuration is a
 * string-keyed parameter store with flag helpers and merging. A Configuration built from a
 * dictionary copies it, so later changes never reach the source, such as AppConfig.Config. Merge
 * lets later sources either override entries or only fill gaps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace VelmeLio.Components
{
    // Описание формата конфигурационного файла с сервера
    [DataContract]
    public class ApiConfig
    {
        [DataMember(Name = "distr")]
        public DistrConfig  Distr  { get; set; }

        [DataMember(Name = "urls")]
        public UrlsConfig Urls { get; set; }

        [DataContract]
        public class DistrConfig
        {
            [DataMember(Name = "custom_attributes")]
            public CustomAtributs CustomAtr { get; set; }
        }

        [DataContract]
        public class CustomAtributs
        {
            [DataMember(Name = "gaKeyWrapper")]
            public string GA_KeyWrapper { get; set; }

            [DataMember(Name = "gaStreamIdWrapper")]
            public string GA_StreamIdWrapper { get; set; }

            [DataMember(Name = "gaMeasurementIdWrapper")]
            public string GA_MeasurementIdWrapper { get; set; }

            [DataMember(Name = "offersLimitWrapper")]
            public int OffersLimitWrapper { get; set; }

            [DataMember(Name = "slotNameWrapper")]
            public string SlotNameWrapper { get; set; }

            [DataMember(Name = "mainOfferPosition")]
            public string MainOfferPosition { get; set; }
        }

        [DataContract]
        public class UrlsConfig
        {
            [DataMember(Name = "web")]
            public WebUrls Web { get; set; }

            [DataMember(Name = "api")]
            public ApiUrls Api { get; set; }
        }

        [DataContract]
        public class WebUrls
        {
            [DataMember(Name = "home")]
            public string Home { get; set; }
            [DataMember(Name = "info_eula")]
            public string Eula { get; set; }
            [DataMember(Name = "info_privacy")]
            public string PrivacyPolice { get; set; }
        }

        [DataContract]
        public class ApiUrls
        {
            private string software;
            [DataMember(Name = "software")]
            public string Software
            {
                get => software;
                // Assigning Software, including through deserialization, rebuilds AZSearchSlug as
                // a format template. Software "soft" gives "soft?filter[slug]={0}", where the
                // doubled braces leave a literal {0} for string.Format to fill with a slug.
                // Assigning the same value again changes nothing.
                set
                {
                    if (software != value)
                    {
                        software = value;
                        AZSearchSlug = $"{software}?filter[slug]={{0}}";
                    }
                }
            }

            [DataMember(Name = "software_distrs")]
            public string SoftwareDistrs { get; set; }

            [DataMember(Name = "offers")]
            public string Offers { get; set; }

            /// <summary>
            /// Not a DataMember, so it is never read from or written to JSON. It changes only
            /// through Software or by direct assignment.
            /// </summary>
            public string AZSearchSlug { get; set; }
        }
    }

    // Конфигурация приложения при запуске (для каждой ветки билда - своя)
    public static class AppConfig
    {
        /// <summary>
        /// Public and mutable static defaults. Other code compares against these to tell whether a
        /// value is still the default, as ProcessNameParser does with "ap".
        /// </summary>
        public static Dictionary<string, string> Config = new Dictionary<string, string>
        {
            { "name", "VelmeLio" },
            { "nickname", "VelmeLio Mini Installer" },
            { "style", "light" },
            { "silent", "true" },
            { "offersee", "false" },
            { "soft", "6399" },
            { "ap", "133779" },
            { "server", "http://localhost:8000/config" },
            { "analytics", "https://www.google-analytics.com/mp/collect" },
        };
    }

    // Абстрактная конфигурация приложения
    public class Configuration
    {
        private readonly Dictionary<string, string> Params;
        /// <summary>
        /// Read on every access from the assembly that contains this code.
        /// </summary>
        public System.Version AppVersion => Assembly.GetExecutingAssembly().GetName().Version;

        public Configuration() => Params = new Dictionary<string, string>();

        public Configuration(Dictionary<string, string> keyValues)
        {
            // ToDictionary copies the entries, so the caller's dictionary and this one stay
            // independent. A null argument throws.
            Params = keyValues.ToDictionary(e => e.Key, e => e.Value);
        }

        public string this[string name]
        {
            // Missing keys read as null instead of throwing, and the setter adds or overwrites.
            get => Params.TryGetValue(name, out string val) ? val : null;
            set => Params[name] = value;
        }

        // Если в конфигурации установлен флаг - возвращает true
        public bool Mark(string name) => Params.TryGetValue(name, out string val) && val.Length > 0 && val != "0";

        // Установка и снятие флага в конфигурации
        public void SetMark(string name, bool val) => Params[name] = val ? "1" : "0";

        // Проверка наличия параметра в конфигурации
        public bool Contains(string name) => Params.ContainsKey(name);

        // Объединение конфигураций с возможностью запрета перезаписи существующих установочных параметров
        public void Merge(Dictionary<string, string> dict, bool rewrite = true)
        {
            foreach (var par in dict)
            {
                // With rewrite false, keys already present keep their values. Merging {a:2, b:3}
                // into {a:1} gives {a:1, b:3}, while rewrite true gives {a:2, b:3}.
                if (rewrite || !Params.ContainsKey(par.Key)) Params[par.Key] = par.Value;
            }
        }
    }
}
