using System;
using System.Diagnostics;
using VelmeLio.Services;

namespace VelmeLio.Browsers
{
    public static class ProcessHelper
    {
        // Открытие ссылки в браузере по умолчанию; ошибка только записывается в журнал
        public static void OpenBrowser(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Logger.Instance.LogError($"Browser not opened for {url}: {ex.Message}");
            }
        }
    }
}
