/*
 * Lets the user pick a light or dark theme with two radio buttons and raises ThemeChanged with the
 * choice. SetCurrentTheme checks the matching radio button and reports a Set_Theme analytics
 * event.
 */
using System.Windows.Controls;
using VelmeLio.Analytics;
using VelmeLio.Analytics.GAnalytic;
using VelmeLio.WColors;

namespace VelmeLio.Elements
{
    public partial class ThemeSwitcher : UserControl
    {
        public event System.Action<Theme> ThemeChanged;

        public ThemeSwitcher()
        {
            InitializeComponent();
            LightThemeRadio.Checked += (s, e) => ApplyTheme(Theme.Light);
            DarkThemeRadio.Checked += (s, e) => ApplyTheme(Theme.Dark);
        }

        /// <summary>
        /// Checking a radio button that was unchecked fires its Checked handler, so this also
        /// raises ThemeChanged. The analytics event is sent on every call.
        /// </summary>
        public void SetCurrentTheme(Theme theme)
        {
            if (theme == Theme.Dark)
            {
                DarkThemeRadio.IsChecked = true;
                GAnalytics.Happened(Events.SetTheme(true));
            }
            else
            {
                LightThemeRadio.IsChecked = true;
                GAnalytics.Happened(Events.SetTheme(false));
            }
        }

        private void ApplyTheme(Theme theme)
        {
            ThemeChanged?.Invoke(theme);
        }
    }
}
