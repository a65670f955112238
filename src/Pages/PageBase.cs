using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using VelmeLio.Analytics;
using VelmeLio.Analytics.GAnalytic;
using VelmeLio.Browsers;
using VelmeLio.Components;
using VelmeLio.Elements;
using VelmeLio.WColors;

namespace VelmeLio.Pages
{
    // Общая основа страниц главного окна: заголовок, кнопка Info, тема и закрытие
    public class PageBase : UserControl
    {
        /// <summary>
        /// The screen name sent with the analytics events.
        /// </summary>
        public string NamePage { get; protected set; }

        // Set by each page after InitializeComponent.
        protected ImageButton InfoButtonControl;
        protected UIElement ShadowElement;
        protected ThemeSwitcher ThemeSwitcherControl;

        protected ContentItem Item => App.Item;
        protected MainWindow MW => Application.Current?.MainWindow as MainWindow;

        // Выполнение действия в потоке интерфейса
        protected void SafeInvoke(Action action)
        {
            if (Dispatcher.CheckAccess()) action();
            else Dispatcher.Invoke(action);
        }

        public virtual void OnStart()
        {
            GAnalytics.Happened(Events.ScreenShown(NamePage));
            InfoButtonControl.Click += InfoButton_Click;
            ThemeSwitcherControl.ThemeChanged += ThemeColors.Apply;
            ThemeSwitcherControl.SetCurrentTheme(ThemeColors.Current);
        }

        /// <summary>
        /// closing is true when the window has closed on this page.
        /// </summary>
        public virtual void OnStop(bool closing)
        {
            if (closing) GAnalytics.Happened(Events.ClosePage(NamePage));
        }

        /// <summary>
        /// Asked before the window closes: false keeps it open.
        /// </summary>
        public virtual bool OnClosed() => true;

        protected virtual string GetCloseDescription() => string.Empty;

        // Подтверждение закрытия окна; true - закрыть
        protected bool HandleClose()
        {
            ShadowElement.Visibility = Visibility.Visible;
            GAnalytics.Happened(Events.CloseWinShownPage(NamePage));
            var close = MessageBox.Show(GetCloseDescription(), App.Config.App["nickname"], MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
            GAnalytics.Happened(close ? Events.CloseWinStopPage(NamePage) : Events.CloseWinContinuePage(NamePage));
            ShadowElement.Visibility = Visibility.Collapsed;
            return close;
        }

        private void InfoButton_Click(object sender, RoutedEventArgs e)
        {
            ShadowElement.Visibility = Visibility.Visible;
            new AboutWindow { Owner = MW }.ShowDialog();
            ShadowElement.Visibility = Visibility.Collapsed;
        }

        protected void Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => MW?.DragMove();

        protected void MinimizedButton_Click(object sender, RoutedEventArgs e)
        {
            if (MW != null) MW.WindowState = WindowState.Minimized;
        }

        protected void CloseButton_Click(object sender, RoutedEventArgs e) => MW?.Close();

        protected void Link_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            ProcessHelper.OpenBrowser(e.Uri.AbsoluteUri);
            e.Handled = true;
        }
    }
}
