using System;
using System.Windows.Forms;

namespace JalveVex.Windows.Shortcuts
{
	/// <summary>
	/// A keyboard shortcut; it is empty while its Keys are None. Two shortcuts are equal when
	/// their Keys are.
	/// </summary>
	public class Shortcut
	{
		private Keys _keys=Keys.None;

		public void Reset()
		{
			_keys=Keys.None;
		}

		public override bool Equals(object obj)
		{
			Shortcut shortcut=obj as Shortcut;
			return (object)shortcut!=null&&shortcut._keys==_keys;
		}

		public override int GetHashCode()
		{
			return _keys.GetHashCode();
		}

		public static bool operator==(Shortcut left, Shortcut right)
		{
			return (object)left==null ? (object)right==null : left.Equals(right);
		}

		public static bool operator!=(Shortcut left, Shortcut right)
		{
			return !(left==right);
		}

		public bool Empty
		{
			get 
			{
				return _keys==Keys.None;
			}
		}

		public Keys Keys
		{
			get 
			{
				return _keys;
			}
			set
			{
				_keys=value;
			}
		}
	}
}
