/*
 * An Action holds the state of one command: text, shortcut, enabled, checked, visible, image and
 * radio group. Any number of UI objects can be linked to that command. Links come from
 * ActionCore.LinkFactory and are kept in _links. Each property change goes through PropertyChanged
 * to OnStateChanged, which pushes the new state to every link and reports the change to the owning
 * ActionList. Nested ShutUp(true)/ShutUp(false) pairs, as used by BeginInit/EndInit, hold
 * notifications back, and a change made in between fires once when the count returns to zero.
 * ExecuteAction runs the command, either called directly or from TestShortcut during key handling,
 * and toggles Checked first when AutoCheck is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using JalveVex.Windows.Actions.Internals;
using JalveVex.Windows.Shortcuts;
using JalveVex.Core;
using Shortcut = JalveVex.Windows.Shortcuts.Shortcut;


namespace JalveVex.Windows.Actions
{
	/// <summary>
	/// Provides properties and methods for defining an Action.
	/// </summary>
	[DefaultEvent("Execute")]
	[Designer("JalveVex.Windows.Actions.Design.ActionDesigner,JalveVex.Windows.Actions.Design")]
	[DefaultProperty("Text")]
	[ToolboxItem(false)]
	public class Action: Component, ISupportInitialize
	{
		public const ActionAppearanceOptions DefaultAppearanceOptions		= ActionAppearanceOptions.NoToolText;
		public const bool					DefaultChecked					= false;
		public const bool					DefaultEnabled					= true;
		public const int					DefaultGroupIndex				= -1;
		public const int					DefaultImageIndex				= -1;
		/// <summary>
		/// Counter value meaning no ShutUp is in effect; PropertyChanged notifies at once only when
		/// changeEventShutUpCount_ equals it.
		/// </summary>
		private const int					DefaultShutUpCount				= 0;
		public const bool					DefaultVisible					= true;
		/// <summary>
		/// -1 marks an action that belongs to no radio group; ResetAutoCheck and SetChecked compare
		/// against this value.
		/// </summary>
		public const int					NoGroupIndex					= -1;
		public const int					NoImageIndex					= -1;
		private ActionList					_actionList						= null;
		private ActionAppearanceOptions		_appearanceOptions;
		private bool						_autoCheck;
		private string						_category;
		private bool						_checked;
		private bool						_enabled;
		private int							_groupIndex;
		private int							_imageIndex;
		/// <summary>
		/// ActionLink objects, created on the first successful LinkTo; null before that and again
		/// after Dispose, so every user checks for null.
		/// </summary>
		private ArrayList					_links							= null;
		/// <summary>
		/// Created on first read of SecondaryShortcuts; ResetSecondaryShortcuts sets it back to
		/// null.
		/// </summary>
		private ShortcutCollection			_secondaryShortcuts				= null;
		private Shortcut					_shortcut;
		private string						_text;
		private string						_toolTipText;
		private bool						_visible;
		/// <summary>
		/// Set when a property changes while notifications are suppressed; cleared when the
		/// outermost ShutUp(true) starts, when ShutUp(false) fires it, or by ForgetChangeEvent.
		/// </summary>
		private bool						changeEventPending_;
		/// <summary>
		/// Nesting depth of ShutUp(true) calls; read and written only under Monitor on this.
		/// </summary>
		private int							changeEventShutUpCount_;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Backing delegates for the Execute and Update events; GetEnabled also tests them for
		/// null.
		/// </summary>
		private ActionExecuteEventHandler	_execute;
		private ActionUpdateEventHandler	_update;

		public event ActionExecuteEventHandler	Execute
		{
			add
				{
			    _execute += value;
				}
			remove
				{
			    _execute -= value;
				}
		}

		public event ActionUpdateEventHandler	Update
		{
			add
				{
			    _update += value;
				}
			remove
				{
			    _update -= value;
				}
		}

		public Action()
		{
			this.components						= null;
			this._actionList					= null;
			this._links							= null;
			this._secondaryShortcuts			= null;
			this._text							= "";
			this._category						= "";
			this._toolTipText					= "";
			this._imageIndex					= NoImageIndex;
			this._groupIndex					= NoGroupIndex;
			this._enabled						= DefaultEnabled;
			this._checked						= DefaultChecked;
			this._visible						= DefaultVisible;
			this._autoCheck						= false;
			this._appearanceOptions				= DefaultAppearanceOptions;
			this._shortcut						= new Shortcut();
			this.changeEventShutUpCount_		= DefaultShutUpCount;
			this.changeEventPending_			= false;
		
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Add any constructor code after InitializeComponent call
        
			AfterConstruction();
		}

		/// <summary> 
		/// Required designer constructor.
		/// </summary>
		/// <param name="container">The container.</param>
		public Action(System.ComponentModel.IContainer container)
		{
			// Same defaults as the parameterless constructor, but this one adds the action to the
			// container; SetChecked needs that Container to find other actions in the same group.
			this.components						= null;
			this._actionList					= null;
			this._links							= null;
			this._secondaryShortcuts			= null;
			this._text							= "";
			this._category						= "";
			this._toolTipText					= "";
			this._imageIndex					= NoImageIndex;
			this._groupIndex					= NoGroupIndex;
			this._enabled						= DefaultEnabled;
			this._checked						= DefaultChecked;
			this._visible						= DefaultVisible;
			this._autoCheck						= false;
			this._appearanceOptions				= DefaultAppearanceOptions;
			this._shortcut						= new Shortcut();
			this.changeEventShutUpCount_		= DefaultShutUpCount;
			this.changeEventPending_			= false;

			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Add any constructor code after InitializeComponent call
        
			AfterConstruction();
		}
		private void AfterConstruction()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Links are disposed only on explicit disposal; the list is then dropped, so later
			// calls behave as if nothing was ever linked.
			if (disposing && _links != null)
			{
				foreach (ActionLink link in _links)
				{
					link.Dispose();
				}
				
				this._links			= null;
			}

			base.Dispose (disposing);
			// Cleared whether or not disposing, so ImageList returns null and no further
			// notifications reach the list.
			this._actionList	= null;
		}

		public void ExecuteAction()
		{
			ExecuteAction(null);
		}

		/// <summary>
		/// Runs the command; sender is passed through to the handlers unchanged.
		/// </summary>
		public void ExecuteAction(object sender)
		{
			// The toggle happens before the handlers run, so they already see the new Checked
			// value; through SetChecked it can also uncheck other actions in the same group.
			if (this._autoCheck)
			{
				this.Checked	= !this.Checked;
			}

			FireExecute(sender);
		}

		private void FireExecute(object sender)
		{
			if (this._execute != null)
			{
				// The args carry the action and the original sender: null from the parameterless
				// overload, or the pressed Keys value when TestShortcut triggers it.
				_execute(this, new ActionExecuteEventArgs(this, sender));
			}
		}

		/// <summary>
		/// Reached through UpdateAction, which ActionList.UpdateActions calls for each action on
		/// idle. The action's own Update handlers run first, then the owning list's UpdateAction
		/// event.
		/// </summary>
		private void FireUpdate()
		{
			if (this._update != null)
			{
				this._update(this, new ActionUpdateEventArgs(this));
			}

			if (this.ActionList != null)
			{
				this.ActionList.FireUpdateAction(this);
			}
		}

		/// <summary>
		/// Returns whether a change was pending and clears the flag, so a subclass can drop a
		/// suppressed notification before ShutUp(false) would fire it.
		/// </summary>
		protected bool ForgetChangeEvent()
		{
			bool			result;

			result							= this.changeEventPending_;
			this.changeEventPending_		= false;

			return result;
		}

		/// <summary>
		/// At run time, an action with neither an Execute nor an Update handler reports disabled
		/// whatever Enabled says. For example, Enabled true with no handlers gives false, and links
		/// show it greyed. In design mode it returns Enabled.
		/// </summary>
		public bool GetEnabled()
		{
			bool			result;

			if (!this.DesignMode && (this._execute == null) && (this._update == null))
				{
				result							= false;
				}
			else
				{
				result							= this.Enabled;
				}
			
			return result;
		}

		/// <summary>
		/// Targets come back in link order; when nothing was ever linked, the result is an empty
		/// array, not null.
		/// </summary>
		public object[] GetLinkedObjects()
		{
			object[]		result;

			if (this._links == null)
				{
				result							= new object[0];
				}
			else
				{
				result							= new object[this._links.Count];
				
				for (int i = 0; i < this._links.Count; i++)
					{
					result[i]					= ((ActionLink) this._links[i]).Target;
					}
				}
			
			return result;
		}

		/// <summary>
		/// Gets the text associated with this action without mnemonics.
		/// </summary>
		public string GetTextWithoutMnemonics()
		{
			string		theText;
			int			mnemonicIndex;
			int			i;

			theText						= this.Text;
			i							= 0;
			while (true)
				{
				// Searches from i for the next '&'. A doubled '&&' is an escaped ampersand, so i
				// moves past both characters and the search continues.
				mnemonicIndex			= theText.IndexOf('&', i);

				// A lone '&' at the end marks no letter, so it is treated as not found.
				if (mnemonicIndex == theText.Length - 1)
					{
					mnemonicIndex		= -1;
					}

				if (mnemonicIndex < 0 || theText[mnemonicIndex + 1] != '&')
					{
					break;
					}

				i						= mnemonicIndex + 2;
				}
			
			System.Text.StringBuilder result;
			// Only the first single '&' is removed; '&&' pairs stay as they are. Example: "Save &&
			// &Close" skips the pair at 5, finds the '&' at 8 and returns "Save && Close"; "&File"
			// gives "File".
			if (mnemonicIndex >= 0)
				{
				result					= new System.Text.StringBuilder(theText);
				result.Remove(mnemonicIndex, 1);
				return result.ToString();
				}

			return this.Text;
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
		/// Targets are compared by reference with object ==.
		/// </summary>
		public bool IsLinkedTo(object target)
		{
			bool			result;

			if (this._links == null)
				{
				result						= false;
				}
			else
				{
				result						= false;
				
				foreach (ActionLink link in this._links)
					{
					if (link.Target == target)
						{
						result				= true;
						break;
						}
					}
				}
			
			return result;
		}

		/// <summary>
		/// Does nothing if the target is already linked or the factory returns null for its type.
		/// Otherwise the link is stored, gets the current state at once through
		/// PerformUpdateTarget, and the list is told the action was modified.
		/// </summary>
		internal void LinkTo(object target)
		{
			if (!this.IsLinkedTo(target))
				{
				ActionLink link				= ActionCore.LinkFactory.CreateActionLink(target, this);
				
				if (link != null)
					{
					if (this._links == null)
						{
						this._links			= new ArrayList();
						}

					this._links.Add(link);
					link.PerformUpdateTarget();

					if (this.ActionList != null)
						{
						this.ActionList.FireActionChanged(this, ActionChangingType.Modified);
						}
					}
				}
		}

		/// <summary>
		/// Virtual hook reached only from PropertyChanged or from the ShutUp(false) that ends
		/// suppression. It refreshes every link first, then raises Modified on the owning list.
		/// </summary>
		protected virtual void OnStateChanged()
		{
			if (this._links != null)
				{
				foreach (ActionLink link in this._links)
					{
					link.PerformUpdateTarget();
					}
				}

			if (this.ActionList != null)
				{
				this.ActionList.FireActionChanged(this, ActionChangingType.Modified);
				}
		}

		/// <summary>
		/// The shut-up count is read under the lock, but OnStateChanged runs after the lock is
		/// released, so link updates and list handlers never run while it is held. While
		/// suppressed, only the pending flag is recorded.
		/// </summary>
		protected void PropertyChanged()
		{
			bool			doFire						= false;
			
			Monitor.Enter(this);

			try
				{
				doFire								= this.changeEventShutUpCount_ == DefaultShutUpCount;

				if (!doFire)
					{
					this.changeEventPending_		= true;
					}
				}
			finally
				{
				Monitor.Exit(this); 
				}

			if (doFire)
				{
				this.OnStateChanged();
				}
		}

		/// <summary>
		/// AutoCheck defaults to true exactly when the action has a group. The GroupIndex setter
		/// calls this, so changing the group overwrites a custom AutoCheck.
		/// </summary>
		public void ResetAutoCheck()
		{
			this._autoCheck = (_groupIndex != NoGroupIndex);
		}

		/// <summary>
		/// The next read of SecondaryShortcuts creates a fresh empty collection.
		/// </summary>
		public void ResetSecondaryShortcuts()
		{
			this._secondaryShortcuts	= null;
		}

		public void ResetShortcut()
		{
			this.Shortcut.Reset();
		}

		/// <summary>
		/// Sets the owner that receives change and update notifications and supplies ImageList.
		/// </summary>
		internal void SetActionList(ActionList value)
		{
			this._actionList = value;
		}
		
		/// <summary>
		/// When this action becomes checked, and it is enabled per GetEnabled, auto-checks and has
		/// a group, every other enabled auto-checking Action in the same Container with the same
		/// GroupIndex is set unchecked. Example: A and B share group 1 and B is checked; checking A
		/// sets B.Checked to false, which runs B's own notification. Without a Container no sibling
		/// is touched.
		/// </summary>
		private void SetChecked(bool theValue)
		{
			this._checked							= theValue;
			
			if (this.GetEnabled() && this._checked && this._autoCheck && this._groupIndex != NoGroupIndex && this.Container != null)
				{
				foreach (IComponent component in this.Container.Components)
					{
					Action action					= component as Action;
					
					if (action != null && action != this && action.GetEnabled() && action.AutoCheck && action.GroupIndex == this.GroupIndex)
						{
						action.Checked				= false;
						}
					}
				}
			// Runs even when _checked did not change, because GroupIndex re-applies the current
			// value through this method.
			this.PropertyChanged();
		}
		
		/// <summary>
		/// Designer serialization convention: AutoCheck is written only when it differs from its
		/// group-derived default.
		/// </summary>
		private bool ShouldSerializeAutoCheck()
		{
			return (this._autoCheck != (this._groupIndex != NoGroupIndex));
		}

		/// <summary>
		/// true deepens suppression and, on the outermost call, discards a stale pending flag.
		/// false unwinds one level, and on reaching zero with a change pending it fires
		/// OnStateChanged once, outside the lock. Calls must be balanced, or notifications stay
		/// suppressed.
		/// </summary>
		protected void ShutUp(bool noChangeEventPlease)
		{
			bool doFire								= false;

			Monitor.Enter(this);
			
			try
				{
				if (noChangeEventPlease)
					{
					if (this.changeEventShutUpCount_ == DefaultShutUpCount)
						{
						this.changeEventPending_	= false;
						}

					this.changeEventShutUpCount_++;
					}
				else
					{
					this.changeEventShutUpCount_--;
					
					if (this.changeEventShutUpCount_ == DefaultShutUpCount && this.changeEventPending_)
						{
						this.changeEventPending_	= false;
						doFire						= true;
						}
					}
				}
			finally
				{
				Monitor.Exit(this); 
				}

			if (doFire)
				{
				this.OnStateChanged();
				}
		}
		
		/// <summary>
		/// Properties set between BeginInit and EndInit therefore produce at most one notification,
		/// at EndInit.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			this.ShutUp(true);
		}

		void ISupportInitialize.EndInit()
		{
			this.ShutUp(false);
		}

		/// <summary>
		/// The primary shortcut is tried first and the secondary ones only if it does not match;
		/// empty shortcuts never match. handled is only ever set to true here, so the caller must
		/// reset it. The Enabled check is done by ActionList.TestShortcut.
		/// </summary>
		internal void TestShortcut(Keys shortcut, ref bool handled)
		{
			if (!this.Shortcut.Empty && shortcut == this.Shortcut.Keys)
				{
				this.ExecuteAction(shortcut);
				handled								= true;
				}
			else if (this._secondaryShortcuts != null)
				{
				ShortcutCollection.ShortcutEnumerator enumerator	= this._secondaryShortcuts.GetEnumerator();
				while (enumerator.MoveNext())
					{
					Shortcut secondaryShortcut= enumerator.Current;
					
					if (!secondaryShortcut.Empty && shortcut == secondaryShortcut.Keys)
						{
						this.ExecuteAction(shortcut);
						handled						= true;
						break;
						}
					}
				}
		}

		public override string ToString()
		{
			// The properties tagged with IncludeToStringAttribute in this class are Checked,
			// Enabled, Text and Visible.
			return IncludeToStringAttribute.ObjectToString(this);
		}
	
		internal void UnlinkFrom(object target)
		{
			if (this._links != null)
				{
				// Walks backwards so RemoveAt does not shift entries not yet visited; every link
				// to the target is removed and disposed.
				for(int i = this._links.Count - 1; i >= 0; i--)
					{
					ActionLink link			= (ActionLink) this._links[i];

					if (link.Target == target)
						{
						this._links.RemoveAt(i);
						link.Dispose();
						}
					}
				}
		}

		internal void UpdateAction()
		{
			this.FireUpdate();
		}

		/// <summary>
		/// With setText false the tooltips are cleared to empty. Only links whose target is a
		/// Control are touched, so a MenuItem target is skipped.
		/// </summary>
		internal void UpdateToolTip(System.Windows.Forms.ToolTip toolTip, bool setText)
		{
			if (this._links != null)
				{
				string		toolTipText;
				
				if (setText)
					{
					toolTipText				= _toolTipText;
					}
				else
					{
					toolTipText				= string.Empty;
					}

				foreach (ActionLink link in this._links)
					{
					Control			control	= link.Target as Control;

					if (control != null)
						{
						toolTip.SetToolTip(control, toolTipText);
						}
					}
				}
		}


		/// <summary>
		/// Gets a reference to the ActionList that the action is controlled by. 
		/// </summary>
		[Browsable(false)]
		public ActionList ActionList
		{
			get
			{
				return this._actionList;
			}
		}

		[Category("Appearance"),
		Description("The action appearance options."),
		DefaultValue(DefaultAppearanceOptions)]
		public ActionAppearanceOptions AppearanceOptions
		{
			get
			{
				return this._appearanceOptions;
			}
			set
			{
				if (this._appearanceOptions != value)
					{
					this._appearanceOptions = value;
					this.PropertyChanged();
					}
			}
		}

		[Category("Behavior"), 
		Description("Controls whether the Checked property toggles when the action executes."),
		RefreshProperties(RefreshProperties.Repaint)]
		public bool AutoCheck
		{
			get
			{
				return this._autoCheck;
			}
			// Unlike the other setters, this one raises no change notification.
			set
			{
				if (this._autoCheck != value)
					{
					this._autoCheck = value;
					}
			}
		}

		/// <summary>
		/// Gets or sets the category associated with the action. 
		/// </summary>
		[Category("Data"), 
		DefaultValue("")]
		public string Category
		{
			get
			{
				return this._category;
			}

			set
			{
				if (this._category != value)
					{
					this._category = value;
					this.PropertyChanged();
					}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the action is in the checked state.
		/// </summary>
		[Category("Behavior"), 
		Description("A value indicating whether action is in the checked state."),
		DefaultValue(DefaultChecked),
		JalveVex.Core.IncludeToStringAttribute]
		public bool Checked
		{
			get
			{
				return this._checked;
			}
			set
			{
				if (this._checked != value)
				{
					// set checked
					this.SetChecked(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the action can respond to user interaction. 
		/// </summary>
		[Category("Behavior"),
		Description("A value indicating whether the action can respond to user interaction."),
		DefaultValue(DefaultEnabled),
		IncludeToStringAttribute]
		public bool Enabled
		{
			get
			{
				return this._enabled;
			}

			set
			{
				if (this.Enabled != value)
					{
					this._enabled = value;
					this.PropertyChanged();
					}
			}
		}

		/// <summary>
		/// Gets the group that the action belongs to. 
		/// </summary>
		[Category("Behavior"), 
		Description("Indicates whether the Action acts like a RadioButton with other actions in the same ActionList."),
		DefaultValue(NoGroupIndex),
		RefreshProperties(RefreshProperties.Repaint)]
		public int GroupIndex
		{
			get
			{
				return this._groupIndex;
			}
			// A new group resets AutoCheck to its group-derived default, then re-applies the
			// current Checked value. A checked action therefore unchecks its new group-mates at
			// once, and SetChecked also raises the notification.
			set
			{
				if (this._groupIndex != value)
				{
					this._groupIndex		= value;
					
					this.ResetAutoCheck();
					this.SetChecked(this.Checked);
				}
			}
		}

		/// <summary>
		/// Gets or sets the image that is displayed on a Button control or MenuItem control.
		/// </summary>
		[Category("Appearance"), 
		Description("The index value of the image assigned to the action."),
		DefaultValue(NoImageIndex),
		TypeConverter(typeof(System.Windows.Forms.ImageIndexConverter)),
		Editor("System.Windows.Forms.Design.ImageIndexEditor, System.Design", "System.Drawing.Design.UITypeEditor,System.Drawing")]
		public int ImageIndex
		{
			get
			{
				return this._imageIndex;
			}

			set
			{
				if (this._imageIndex != value)
				{
					this._imageIndex = value;
					this.PropertyChanged();
				}
			}
		}

		/// <summary>
		/// Gets a ImageList that is used by the action.
		/// </summary>
		[Browsable(false)]
		public ImageList ImageList
		{
			get
			{
				// The image list is borrowed from the owning ActionList; it is null while the
				// action has no owner.
				if (this._actionList != null)
					{
					return this._actionList.ImageList;
					}

				return null;
			}
		}

		/// <summary>
		/// Gets a collection of secondary shortcut keys for the action. 
		/// </summary>
		[Category("Behavior"),
		Description("Represents secondary keyboard shortcuts.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ShortcutCollection SecondaryShortcuts
		{
			get
			{
				// Created on demand, so the getter never returns null; designer serialization
				// reading it also creates the collection.
				if (this._secondaryShortcuts == null)
					{
					this._secondaryShortcuts = new ShortcutCollection();
					}

				return this._secondaryShortcuts;
			}
		}

		/// <summary>
		/// Associates an KeyboardShortcut with the action. 
		/// </summary>
		[Category("Behavior"),
		Description("Represents primary keyboard shortcut.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Shortcut Shortcut
		{
			get
			{
				return this._shortcut;
			}

			set
			{
				if (this._shortcut != value)
				{
					this._shortcut	= value;
					this.PropertyChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the text associated with this action. 
		/// </summary>
		[Category("Appearance"), 
		Description("The text associated with this action."),
		Localizable(true),
		DefaultValue(""),
		IncludeToStringAttribute]
		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				if (this._text != value)
				{
					this._text = value;
					this.PropertyChanged();
				}
			}
		}

		[Category("Appearance"), 
		Description("The ToolTip Text associated with this action."),
		Localizable(true),
		DefaultValue("")]
		public string ToolTipText
		{
			get
			{
				return this._toolTipText;
			}
			// The stored text reaches controls only when UpdateToolTip is called with setText
			// true.
			set
			{
				if (this._toolTipText != value)
				{
					this._toolTipText = value;
					
					this.PropertyChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the associated controls and menu items are displayed.
		/// </summary>
		[Category("Behavior"), 
		Description("A value indicating whether the\tassociated controls and menu items are displayed."),
		DefaultValue(DefaultVisible),
		IncludeToStringAttribute]
		public bool Visible
		{
			get
			{
				return this._visible;
			}
			set
			{
				if (this._visible != value)
				{
					this._visible = value;
					this.PropertyChanged();
				}
			}
		}
	}
}
