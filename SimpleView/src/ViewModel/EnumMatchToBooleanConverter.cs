/*
 * Converts between an enum-valued property and a bool that is true when the value's name matches
 * the converter parameter.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows;

namespace Simple.View.ViewModel {
    public class EnumMatchToBooleanConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // A missing value or parameter yields false instead of throwing.
            if (value == null || parameter == null) {
                return false;
            }


            string checkValue = value.ToString();
            string targetValue = parameter.ToString();
            // The comparison is by text, ignoring case, so the value Mode.Fit with parameter "fit"
            // gives true.
            return checkValue.Equals(targetValue,
                     StringComparison.InvariantCultureIgnoreCase);
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value == null || parameter == null) {
                return null;
            }


            // Only true maps back, by parsing the parameter into targetType, so "Fit" becomes
            // Mode.Fit; false returns null.
            bool useValue = (bool)value;
            string targetValue = parameter.ToString();
            if (useValue)
                return Enum.Parse(targetType, targetValue);


            return null;
        }
    }
}
