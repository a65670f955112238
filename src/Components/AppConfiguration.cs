namespace VelmeLio.Components
{
    // Конфигурация запущенного приложения: параметры запуска и конфигурация с сервера
    public class AppConfiguration
    {
        public Configuration App { get; }

        /// <summary>
        /// Null until the server's config is loaded.
        /// </summary>
        public ApiConfig Api { get; set; }

        public AppConfiguration(string[] args, string exeName)
        {
            // Arguments win over the built-in defaults, and the process name is read last.
            App = new Configuration(AppConfig.Config);
            App.Merge(Params.FromArgs(args));
            App["exename"] = exeName;
            new ProcessNameParser(this).Parse();
        }
    }
}
