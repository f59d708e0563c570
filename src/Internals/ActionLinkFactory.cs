/*
 * Maps target types to the ActionLink type that binds them to an action. Lookups walk from the
 * target's runtime type up through its base types and stop at the first registered type. A
 * registration for a base class therefore covers subclasses unless a more derived type is
 * registered.
 */
using System;
using System.Collections;


namespace JalveVex.Windows.Actions.Internals
{
	/// <summary>
	/// Summary description for ActionLinkFactory.
	/// </summary>
	public sealed class ActionLinkFactory
	{
		private readonly Hashtable _actionLinkHash				= new Hashtable();

		internal ActionLinkFactory()
		{
		}

		/// <summary>
		/// Returns null when either argument is null or no type in the chain is registered.
		/// </summary>
		internal ActionLink CreateActionLink(object target, Action action)
		{
			ActionLink link			= null;
		
			if (target != null && action != null)
				{
				Type linkType		= null;
				Type type			= target.GetType();
				
				do
					{
					linkType		= (Type) _actionLinkHash[type];
					
					if (linkType != null)
						{
						break;
						}

					type			= type.BaseType;
					} while (type != null);

				if (linkType != null)
					{
					link			= ActionLink.CreateSpecifiedActionLink(linkType, target, action);
					}
				}

			return link;
		}
		
		public bool IsLinkableTo(object target)
		{
			bool result				= false;

			if (target != null)
				{
				Type type			= target.GetType();
				
				do
					{
					result			= _actionLinkHash.Contains(type);
					
					if (result)
						{
						return result;
						}

					type			= type.BaseType;
					} while (type != null);
				}
			
			return result;
		}
		
		public void RegisterActionLink(Type actorType, Type actionLinkType)
		{
			// Registering a type again replaces its earlier link type.
			_actionLinkHash[actorType]		= actionLinkType;
		}

		public void UnregisterActionLink(Type actorType, Type actionLinkType)
		{
			// Removes the entry only if it still maps to the given link type, so a later
			// replacement survives.
			if (_actionLinkHash[actorType] == actionLinkType)
				{
				_actionLinkHash.Remove(actorType);
				}
		}
	}
}
