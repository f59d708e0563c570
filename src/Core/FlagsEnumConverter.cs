using System;
using System.ComponentModel;

namespace JalveVex.Core
{
	/// <summary>
	/// Converts a flags enum to and from text as EnumConverter does, and shows each non-zero flag
	/// as a bool sub-property, described by the flag's Description, that sets or clears that flag
	/// in the owning property.
	/// </summary>
	public class FlagsEnumConverter : EnumConverter
	{
		public FlagsEnumConverter(Type type):base(type)
		{
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection result=new PropertyDescriptorCollection(null);
			foreach(object flag in Enum.GetValues(EnumType))
			{
				long bits=Convert.ToInt64(flag);
				if(bits!=0)
				{
					result.Add(new FlagPropertyDescriptor(context,EnumType,flag.ToString(),bits));
				}
			}
			return result;
		}

		/// <summary>
		/// The owning property is reached through the context it was made with.
		/// </summary>
		private sealed class FlagPropertyDescriptor : SimplePropertyDescriptor
		{
			private readonly ITypeDescriptorContext _context;
			private readonly long _flag;

			internal FlagPropertyDescriptor(ITypeDescriptorContext context,Type enumType,string name,long flag)
				:base(enumType,name,typeof(bool),(Attribute[])enumType.GetField(name).GetCustomAttributes(typeof(DescriptionAttribute),false))
			{
				_context=context;
				_flag=flag;
			}

			public override object GetValue(object component)
			{
				return (Convert.ToInt64(component)&_flag)==_flag;
			}

			public override void SetValue(object component, object value)
			{
				long bits=Convert.ToInt64(component);
				bits=(bool)value ? bits|_flag : bits&~_flag;
				_context.PropertyDescriptor.SetValue(_context.Instance,Enum.ToObject(ComponentType,bits));
			}
		}
	}
}
