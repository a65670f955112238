using System.Windows;
using UtilitiesWPF.Translations;

namespace VelmeLio.Pages
{
    // Последняя страница: установка завершена; закрытие не требует подтверждения
    public partial class CompletePage : PageBase
    {
        public CompletePage()
        {
            NamePage = "Complete";
            InitializeComponent();
            InfoButtonControl = InfoButton;
            ShadowElement = shadow;
            ThemeSwitcherControl = themeSwitcher;
        }

        public override void OnStart()
        {
            base.OnStart();
            headerText.Text = string.Format(AppText.Text["FirstTitle"], Item.Name);
            statusText.Text = AppText.Text["Done"];
            finishButton.Content = AppText.Text["FourMainButton"];
            logoSoft.Source = Item.Logo;
        }

        private void finishButton_Click(object sender, RoutedEventArgs e)
        {
            MW?.Close();
        }
    }
}
