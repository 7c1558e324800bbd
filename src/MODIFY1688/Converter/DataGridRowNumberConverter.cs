/*
 * Turns a DataGridRow bound as the value into its one-based row number for display, returns -1
 * when the value is not a row, and does not support converting back.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
namespace MODIFY1688.Converter
{
    public class DataGridRowNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DataGridRow row = value as DataGridRow;
            if (row != null)
            {
                // GetIndex is zero-based, so the first row shows 1.
                return row.GetIndex() + 1;
            }
            else
                return -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
