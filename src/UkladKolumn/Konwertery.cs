/*
 * WPF value converters for bindings. One maps a boolean to Visible or Collapsed, with optional
 * inversion. The other reports whether a value equals the binding parameter, for radio-button
 * style choices.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CAD_ZestawienieBlokow.UkladKolumn
{
	/// <summary>
	/// Stopień pośredniej logiki dla obsługi XMLa w strukturze MVC
	/// </summary>
	public class BoolToVisibConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// empty string needs to be treated as false
			bool val = false;
			// A value that is neither bool nor bool? counts as false, so it gives Collapsed unless
			// inverted. The parameter must be the text True or False, because bool.Parse throws on
			// any other text.
			if (value is bool)
			{
				val = (bool)value;
			}
			else if (value is bool?)
			{
				var nullable = (bool?)value;
				val = nullable.GetValueOrDefault();
			}

			// check for inversion parameter
			if (parameter != null && bool.Parse((string)parameter))
			{
				val = !val;
			}

			// do the conversion
			return val ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var result = value is Visibility && (Visibility)value == Visibility.Visible;
			if (parameter != null && bool.Parse(parameter.ToString()))
			{
				result = !result;
			}
			return result;
		}
	}


	public class EnumBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Returns null for a null value. Otherwise it returns true only when the value equals
			// the parameter, so the parameter must be the enum value itself, not its name as a
			// string.
			return value?.Equals(parameter);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A checked control writes the parameter back. Unchecking returns Binding.DoNothing,
			// so the source keeps its value.
			return value != null && value.Equals(true) ? parameter : Binding.DoNothing;
		}
	}




}
