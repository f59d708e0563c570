using System.ComponentModel;
using System.Windows.Forms;


namespace JalveVex.Windows.Actions.Tree
{
	/// <summary>
	/// Summary description for CustomBuilder.
	/// </summary>
	public class CustomBuilder: Component
	{
		private BuildingFolderCollection	_folders;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CustomBuilder()
		{
			this.components						= null;

			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Add any constructor code after InitializeComponent call
        
			AfterConstruction();
		}

		/// <summary> 
		/// Required designer constructor.
		/// </summary>
		/// <param name="container">The container.</param>
		public CustomBuilder(System.ComponentModel.IContainer container)
		{
			this.components						= null;

			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Add any constructor code after InitializeComponent call
        
			AfterConstruction();
		}
		/// <summary>
		/// Folders are created over the designer container made in InitializeComponent, so this
		/// must run after it.
		/// </summary>
		private void AfterConstruction()
		{
			this._folders						= new BuildingFolderCollection(components);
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
		/// Disposes the folders that the builder holds.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				{
				this.components.Dispose();
				}

			base.Dispose(disposing);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BuildingFolderCollection Folders
		{
			get
			{
				return this._folders;
			}
		}
	}
}
