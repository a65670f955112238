using System.Windows.Controls;
using System.Windows.Media;

namespace VelmeLio.Helpers
{
    public static class UiHelper
    {
        // Текст для вставки в Hyperlink, серый для второстепенных ссылок
        public static TextBlock CreateTextBoxInHyperLink(string text, bool isGrey = false)
        {
            var textBlock = new TextBlock { Text = text };
            if (isGrey) textBlock.Foreground = Brushes.Gray;
            return textBlock;
        }
    }
}
