/*
 * An ActionList owns a collection of actions. It is also the extender provider that gives linkable
 * objects an Action property in the designer; SetAction and GetAction turn that property into
 * links on the actions. On construction each list registers with the global manager, which then
 * calls UpdateActions on idle and TestShortcut on key presses. Disposal unregisters it. Actions
 * report back through FireActionChanged and FireUpdateAction, which raise the events stored in the
 * component's Events list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Windows.Actions.Internals;
using JalveVex.Windows.Shortcuts;


namespace JalveVex.Windows.Actions
{
	/// <summary>
	/// Summary description for ActionList.
	/// </summary>
	[DefaultProperty("Actions")]
	[ProvideProperty("Action", typeof(object))]
	[Designer("JalveVex.Windows.Actions.Design.ActionListDesigner,JalveVex.Windows.Actions.Design")]
	public class ActionList : Component, IExtenderProvider
	{
		/// <summary>
		/// Static identity keys for the Events handler list, one per event.
		/// </summary>
		private static readonly object	actionChangedEvent	= new object();
		private static readonly object	updateActionEvent	= new object();

		private ActionCollection		_actions;
		private ImageList				_imageList;
		private Container				components			= null;

		internal event ActionChangedEventHandler ActionChanged
		{
			add
			{
				this.Events.AddHandler(actionChangedEvent, value);
			}
			remove
			{
				this.Events.RemoveHandler(actionChangedEvent, value);
			}
		}

		[Description("Occurs when the action updates.")]
		public event ActionUpdateEventHandler UpdateAction
		{
			add
			{
				this.Events.AddHandler(updateActionEvent, value);
			}
			remove
			{
				this.Events.RemoveHandler(updateActionEvent, value);
			}
		}

		public ActionList()
		{
			this.components			= null;
			this._imageList			= null;

			InitializeComponent();
			AfterConstruction();
		}

		/// <summary>
		/// Required designer constructor.
		/// </summary>
		/// <param name="container">The container.</param>
		public ActionList(System.ComponentModel.IContainer container)
		{
			this.components			= null;
			this._imageList			= null;

			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			InitializeComponent();
			AfterConstruction();
		}

		private void AfterConstruction()
		{
			// The collection gets a back-reference to this list. Registering comes after it
			// because the first registered list hooks idle and key processing, which then reach
			// _actions.
			this._actions = new ActionCollection(this);

			ActionCore.Manager.RegisterActionList(this);
		}
		
		protected override void Dispose(bool disposing)
		{
			// Disposed handlers, such as an ActionListToolTip's, run while the actions still stand.
			base.Dispose(disposing);

			if (disposing)
				{
				// Unregistered before the actions are disposed, so idle and key handling no longer
				// visit this list.
				ActionCore.Manager.UnregisterActionList(this);

				if (this._actions != null)
					{
					this._actions.Dispose();
					this._actions = null;
					}

				// Goes through the setter so the Disposed handler on the image list is detached.
				this.ImageList	= null;
				}
		}
		
		internal void FireActionChanged(Action action, ActionChangingType changingType)
		{
			ActionChangedEventHandler handler 		= (ActionChangedEventHandler) this.Events[actionChangedEvent];

			if (handler != null)
				{
				handler(this, new ActionChangedEventArgs(action, changingType));
				}
		}

		internal void FireUpdateAction(Action action)
		{
			ActionUpdateEventHandler handler		= (ActionUpdateEventHandler) this.Events[updateActionEvent];
			
			if (handler != null)
				{
				handler(this, new ActionUpdateEventArgs(action));
				}
		}
		
		[Category("Behavior"), 
		Description("Assigned action to be performed."),
		DefaultValue(null)]
		public Action GetAction(object target)
		{
			// Returns the first action in this list linked to target; a null target, or an
			// unlinked one, gives null.
			if (target != null)
				{
				ActionCollection.ActionEnumerator enumerator	= this._actions.GetEnumerator();
				
				while (enumerator.MoveNext())
					{
					Action action	= enumerator.Current;

					if (action.IsLinkedTo(target))
						{
						return action;
						}
					}
				}
			
			return null;
		}

		private void ImageListDisposed(object sender, EventArgs e)
		{
			// The sender check ignores a Disposed event from an image list that is no longer the
			// current one.
			if (this.ImageList == sender)
				{
				this.ImageList		= null;
				}
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Moves the target from its current action to value; null only unlinks, and the same
		/// action is a no-op. Only actions in this list are searched for the old link.
		/// </summary>
		public void SetAction(object target, Action value)
		{
			Action action		= this.GetAction(target);

			if (action != value)
				{
				if (action != null)
					{
					action.UnlinkFrom(target);
					}
				
				if (value != null)
					{
					value.LinkTo(target);
					}
				}
		}

		bool IExtenderProvider.CanExtend(object extendee)
		{
			// The designer offers the Action property only on objects whose type, or any base
			// type, has a registered link type.
			return ActionCore.LinkFactory.IsLinkableTo(extendee);
		}

		public void TestShortcut(Keys shortcut, ref bool handled)
		{
			// Reset here because Action.TestShortcut only ever sets it to true. Actions whose
			// Enabled is false are skipped, and the first match in collection order wins.
			handled									= false;
			ActionCollection.ActionEnumerator enumerator	= this._actions.GetEnumerator();
			while(enumerator.MoveNext())
				{
				Action action						= enumerator.Current;
				
				if (action.Enabled)
					{
					action.TestShortcut(shortcut, ref handled);

					if (handled)
						{
						break;
						}
					}
				}
		}

		public static void UpdateActionLists()
		{
			// Runs one update pass over every registered list, the same pass the manager runs on
			// idle.
			ActionCore.Manager.UpdateActionLists();
		}

		internal void UpdateActions()
		{
			ActionCollection.ActionEnumerator enumerator	= this._actions.GetEnumerator();
			while(enumerator.MoveNext())
				{
				Action action						= enumerator.Current;
				
				action.UpdateAction();
				}
		}

		internal void UpdateToolTip(System.Windows.Forms.ToolTip toolTip, bool setText)
		{
			ActionCollection.ActionEnumerator enumerator	= this._actions.GetEnumerator();
			while(enumerator.MoveNext())
				{
				Action action						= enumerator.Current;
				
				action.UpdateToolTip(toolTip, setText);
				}
		}

		/// <summary>
		/// Gets a collection of Actions
		/// </summary>
		[Category("Data"), 
		Description("The collection of actions assigned to the ActionList component."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ActionCollection Actions
		{
			get
			{
				return this._actions;
			}
		}

		/// <summary>
		/// Gets or sets the ImageList that contains the images of actions.
		/// </summary>
		[Category("Design"), 
		Description("The collection of images available to the Action Editor."),
		DefaultValue(null)]
		public ImageList ImageList
		{
			get
			{
				return this._imageList;
			}
	
			set
			{
				// The old image list's Disposed handler is removed and one added to the new list,
				// so disposing the current image list clears this reference.
				if (this._imageList != value)
				{
					if (this._imageList != null)
					{
						this._imageList.Disposed	-= new EventHandler(this.ImageListDisposed);
					}

					this._imageList		= value;

					if (this._imageList != null)
					{
						this._imageList.Disposed	+= new EventHandler(this.ImageListDisposed);
					}
				}
			}
		}
	}
}
