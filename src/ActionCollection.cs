using System;
using System.Collections;

namespace JalveVex.Windows.Actions
{
	public sealed class ActionCollection : CollectionBase
	{
		///<summary>
		/// Needed to aggregate event from actions with the fire action changed event of the action list
		///</summary>
		private ActionList _actionList;

		internal ActionCollection(ActionList actionList)
		{
			_actionList=actionList;
		}

		/// <summary>
		/// Adds to InnerList directly, so CollectionBase's insert hooks do not run. The action is
		/// attached to the list before Added is raised.
		/// </summary>
		public int Add(Action value)
		{
			int result=InnerList.Add(value);
			//parent list need to know about adding
			value.SetActionList(_actionList);
			_actionList.FireActionChanged(value,ActionChangingType.Added);
			return result;
		}
		
		public bool Contains(Action item)
		{
			return List.Contains(item);
		}

		/// <summary>
		/// Disposes every action and detaches the list. Add and Remove use _actionList afterwards,
		/// so the collection must not be used again.
		/// </summary>
		internal void Dispose()
		{
			ActionEnumerator enumerator=GetEnumerator();
			while(enumerator.MoveNext())
			{
				enumerator.Current.Dispose();
			}
			_actionList=null;
		}

		public ActionEnumerator GetEnumerator()
		{
			return new ActionEnumerator(this);
		}

		/// <summary>
		/// Removed is raised while the action is still in the list and still attached to it.
		/// </summary>
		public void Remove(Action value)
		{
			//All finishing job should be done before element is actually removing
			_actionList.FireActionChanged(value,ActionChangingType.Removed);
			value.SetActionList(null);
			InnerList.Remove(value);
		}

		new public Action this[int index]
		{
			get 
			{
				return (Action)InnerList[index];
			}
			// Replaces the item without attaching it to the list or raising any change
			// notification.
			set
			{
				InnerList[index]=value;
			}
		}
    
		/// <summary>
		/// Typed enumerator, so foreach yields Action without casts.
		/// </summary>
		public sealed class ActionEnumerator : IEnumerator
		{
			private readonly IEnumerator i;
			
			internal ActionEnumerator(IEnumerable source)
			{
				i=source.GetEnumerator();
			}
			public bool MoveNext()
			{
				return i.MoveNext();
			}
			public void Reset()
			{
				i.Reset();
			}
			public Action Current
			{
				get
				{
					return (Action)i.Current;
				}
			}
			object IEnumerator.Current
			{
				get { return i.Current; }
			}
		}
	}
}
