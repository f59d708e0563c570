using System.ComponentModel;

namespace JalveVex.ComponentModel
{
	/// <summary>
	/// Shows the components of a container, in order, as a collection. Add puts a component into
	/// the container and Remove takes it out, so a component removed from the container by other
	/// means leaves the collection too.
	/// </summary>
	public class CollectionOfContainer
	{
		private readonly IContainer _container;

		public CollectionOfContainer(IContainer container)
		{
			_container=container;
		}

		/// <summary>
		/// A component already in the container stays there once. Returns its position.
		/// </summary>
		public int Add(IComponent value)
		{
			_container.Add(value);
			ComponentCollection components=_container.Components;
			for(int i=0;i<components.Count;i++)
			{
				if(components[i]==value)
				{
					return i;
				}
			}
			return -1;
		}

		public void Remove(IComponent value)
		{
			_container.Remove(value);
		}

		public int Count
		{
			get 
			{
				return _container.Components.Count;
			}
		}

		/// <summary>
		/// Setting takes every component out and puts them back in order, with the new one at
		/// the position of the one it replaces.
		/// </summary>
		public IComponent this[int index]
		{
			get
			{
				return _container.Components[index];
			}
			set
			{
				IComponent[] components=new IComponent[Count];
				_container.Components.CopyTo(components,0);
				foreach(IComponent component in components)
				{
					_container.Remove(component);
				}
				components[index]=value;
				foreach(IComponent component in components)
				{
					_container.Add(component);
				}
			}
		}
	}
}
