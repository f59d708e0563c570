using System;
using System.ComponentModel;

namespace JalveVex.Core
{
	/// <summary>
	/// Marks the properties that ObjectToString shows.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class IncludeToStringAttribute : Attribute
	{
		/// <summary>
		/// Gives the type name and each marked property with its value, ordered by category and
		/// name as a property grid shows them, e.g. "Action (Text=&amp;Open, Checked=False)".
		/// </summary>
		public static string ObjectToString(object value)
		{
			PropertyDescriptorCollection properties=TypeDescriptor.GetProperties(value,new Attribute[] {new IncludeToStringAttribute()});
			string[] keys=new string[properties.Count];
			string[] parts=new string[properties.Count];
			for(int i=0;i<properties.Count;i++)
			{
				keys[i]=properties[i].Category+"\t"+properties[i].Name;
				parts[i]=properties[i].Name+"="+properties[i].GetValue(value);
			}
			Array.Sort(keys,parts);
			return value.GetType().Name+" ("+string.Join(", ",parts)+")";
		}
	}
}
