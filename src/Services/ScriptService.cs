using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace VelmeLio.Services
{
    // Скрипты принятых предложений, запускаемые после установки основной программы
    public static class ScriptService
    {
        public static List<string> ScriptList = new List<string>();

        /// <summary>
        /// Starts each script in a hidden PowerShell without waiting for it, then empties the list.
        /// </summary>
        public static void RunAll()
        {
            foreach (var script in ScriptList)
            {
                try
                {
                    // -EncodedCommand takes the script as Base64 of UTF-16, so its quotes stay intact.
                    var encoded = Convert.ToBase64String(Encoding.Unicode.GetBytes(script));
                    Process.Start(new ProcessStartInfo("powershell", "-NoProfile -ExecutionPolicy Bypass -WindowStyle Hidden -EncodedCommand " + encoded)
                    {
                        UseShellExecute = false,
                        CreateNoWindow = true,
                    });
                }
                catch (Exception ex)
                {
                    Logger.Instance.LogError("Script not started: " + ex.Message);
                }
            }
            ScriptList.Clear();
        }
    }
}
