using System.Linq;

namespace VelmeLio.Helpers
{
    public static class StringHelper
    {
        private static readonly string[] DigitWords = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };

        // Удаление из строки всех перечисленных символов
        public static string Remove(string value, char[] chars) => new string(value.Where(c => !chars.Contains(c)).ToArray());

        /// <summary>
        /// A leading digit becomes its English word, so "7Zip" gives "SevenZip". Any other value is
        /// returned unchanged.
        /// </summary>
        public static string TranslateFirstNumberToWord(string value)
        {
            if (string.IsNullOrEmpty(value) || value[0] < '0' || value[0] > '9') return value;
            return DigitWords[value[0] - '0'] + value.Substring(1);
        }
    }
}
