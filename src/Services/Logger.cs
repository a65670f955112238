using System;
using System.IO;

namespace VelmeLio.Services
{
    // Журнал работы приложения во временной папке
    public class Logger
    {
        public static Logger Instance { get; } = new Logger(Path.Combine(Path.GetTempPath(), "VelmeLio.log"));

        private readonly string FilePath;
        private readonly object Lock = new object();

        private Logger(string filePath) => FilePath = filePath;

        public void LogInfo(string message) => Write("INFO", message);

        public void LogError(string message) => Write("ERROR", message);

        /// <summary>
        /// A log that cannot be written is skipped, so logging never breaks the caller.
        /// </summary>
        private void Write(string level, string message)
        {
            try
            {
                lock (Lock) File.AppendAllText(FilePath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {message}{Environment.NewLine}");
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
