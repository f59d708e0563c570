/*
 * Type converter that turns a non-null value into its ToString text when a string is requested.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JalveVex.Windows.Actions.Internals
{
	public class ActionConverter: System.ComponentModel.TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return (destinationType==typeof(string)|| base.CanConvertTo (context, destinationType));
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// A null value, or any target type other than string, falls through to the base
			// TypeConverter.
			if(destinationType==typeof(string)&&value!=null)
			{
				return value.ToString();
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}

	}
	
}
