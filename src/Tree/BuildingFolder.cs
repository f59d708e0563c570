/*
 * Designer-serialisable tree node. Each folder owns two component containers, one for its
 * sub-folders and one for its action entries, and exposes them through typed collections.
 * InitializeComponent creates the folder container first, then AfterConstruction builds the action
 * container and both collections, because each collection is bound to its container. Disposing the
 * folder disposes both containers. An action entry removes itself from its container when its
 * Action is set to null.
 */
using System;
using System.ComponentModel;


namespace JalveVex.Windows.Actions.Tree
{
 
	[DefaultProperty("Text")]
	public sealed class BuildingFolder : System.ComponentModel.Component
	{
		private const string DefaultText="";
		private BuildingActionCollection  _actions;
        private BuildingFolderCollection  _subFolders;
		private string _text=DefaultText;
		private System.ComponentModel.Container components = null;
		private System.ComponentModel.Container actionComponents = null;

		public BuildingFolder()
		{
			InitializeComponent();
			AfterConstruction();
		}

		/// <summary>
		/// The folder joins the given container before building its own, so a null container fails
		/// at this Add.
		/// </summary>
		public BuildingFolder(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			AfterConstruction();
		}

		private void AfterConstruction()
		{
			_subFolders=new BuildingFolderCollection(this.components);
			this.actionComponents = new System.ComponentModel.Container();
			_actions=new BuildingActionCollection(this.actionComponents);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Disposes the sub folders and actions that the folder holds.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				components.Dispose();
				actionComponents.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Uses the container the folder was added to, so a folder never added to one has a null
		/// Container here.
		/// </summary>
		public void Remove()
		{
			Container.Remove(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BuildingActionCollection Actions
		{
			get {return _actions;}
		}
		[Browsable(false)]
		public System.ComponentModel.IContainer ActionsContainer
		{
			get {return actionComponents;}
		}

		[Browsable(false)]
		public System.ComponentModel.IContainer FoldersContainer
		{
			get {return components;}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BuildingFolderCollection SubFolders
		{
			get {return _subFolders;}
		}

		[DefaultValue(DefaultText)]
		public string Text
		{
			get 
			{
				return _text;
			}
			set
			{
				if(_text!=value)
				{
					_text=value;
				}
			}
		}

		public sealed class BuildingAction : System.ComponentModel.Component
		{
			private Action _action;
			public BuildingAction(System.ComponentModel.IContainer container)
			{
				container.Add(this);
			}

			public Action Action
			{
				get {return _action;}
				set 
				{
					_action=value;
					// Clearing the action detaches the entry from its container, while an entry
					// outside any container simply keeps the null.
					if(_action==null&&Container!=null)
					{
						Container.Remove(this);
					}
				}
			}
		}
		public class BuildingActionCollection: JalveVex.ComponentModel.CollectionOfContainer
		{
			public BuildingActionCollection(System.ComponentModel.IContainer c):base(c){}

			public int Add(BuildingAction value)
			{
				return base.Add(value);
			}
			public void Remove(BuildingAction value)
			{
				base.Remove(value);
			}
			new public BuildingAction this[int index]
			{
				get
				{
					return (BuildingAction)(base[index]);
				}
				set
				{
					base[index]=value;
				}
			}
		}

	}
}
