using System.Windows;
using System.Windows.Media;

namespace VelmeLio.WColors
{
    public enum Theme
    {
        Light,
        Dark,
    }

    // Цвета темы в ресурсах приложения; окна берут их через DynamicResource
    public static class ThemeColors
    {
        public static Theme Current { get; private set; } = Theme.Light;

        public static void Apply(Theme theme)
        {
            Current = theme;
            var dark = Color.FromRgb(0x1F, 0x22, 0x2A);
            Application.Current.Resources["ThemeBackground"] = new SolidColorBrush(theme == Theme.Dark ? dark : Colors.White);
            Application.Current.Resources["ThemeForeground"] = new SolidColorBrush(theme == Theme.Dark ? Colors.White : dark);
        }
    }
}
