/*
 * Typed wrapper over CollectionOfContainer for BuildingFolder items, with a design-time editor
 * named by type string. Add, Remove and the indexer all pass straight to the base, which is bound
 * to the container given at construction.
 */
using System.ComponentModel;

namespace JalveVex.Windows.Actions.Tree
{
	[System.ComponentModel.Editor("JalveVex.Windows.Actions.Design.FoldersEditor, JalveVex.Windows.Actions.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
	public class BuildingFolderCollection : JalveVex.ComponentModel.CollectionOfContainer
	{
		public BuildingFolderCollection(System.ComponentModel.IContainer c):base(c){}

		public int Add(BuildingFolder value)
		{
			return base.Add(value);
		}
		public void Remove(BuildingFolder value)
		{
			base.Remove(value);
		}
		new public BuildingFolder this[int index]
		{
			get
			{
				return (BuildingFolder)(base[index]);
			}
			set
			{
				base[index]=value;
			}
		}
	}

}
