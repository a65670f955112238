/*
 * Computes the clip rectangle for a progress fill from five bound doubles: width, height, value,
 * minimum and maximum.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace VelmeLio.Converters
{
    public class ProgressBarClipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var containerWidth = (double)values[0];
            var containerHeight = (double)values[1];
            var value = (double)values[2];
            var min = (double)values[3];
            var max = (double)values[4];
            // An empty range would divide by zero, so the fill is given zero width.
            if (max - min == 0)
                return new Rect(0, 0, 0, containerHeight);

            // Width 200, value 25 and range 0 to 100 give 0.25, so the rectangle is 50 wide.
            var progressValue = (value - min) / (max - min);
            return new Rect(0, 0, containerWidth * progressValue, containerHeight);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
