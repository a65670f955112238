using System;
using System.ComponentModel;
using System.Windows;
using VelmeLio.Pages;

namespace VelmeLio
{
    // Главное окно без рамки; показывает одну страницу за раз
    public partial class MainWindow : Window
    {
        private PageBase CurrentPage;

        public MainWindow()
        {
            InitializeComponent();
            Title = App.Config.App["nickname"];
        }

        public void Open(PageBase page)
        {
            CurrentPage?.OnStop(false);
            CurrentPage = page;
            Content = page;
            page.OnStart();
        }

        /// <summary>
        /// The current page decides whether the window may close.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = CurrentPage != null && !CurrentPage.OnClosed();
            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            CurrentPage?.OnStop(true);
            base.OnClosed(e);
        }
    }
}
