/*
 * Tests shared core helpers through real consumers. ActionAppearanceOptions is converted by
 * FlagsEnumConverter and edited flag by flag in a PropertyGrid. The folder tree is read through
 * CollectionOfContainer, which must keep its order and lose removed entries.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Core;
using JalveVex.Windows.Actions.Tree;
using Xunit;
using Action = JalveVex.Windows.Actions.Action;

namespace JalveVex.Windows.Actions.Tests
{
	public class CoreTests
	{
		[Fact]
		public void AppearanceOptionsConvertToTextAndShowAFlagPerSubPropertyInAPropertyGrid()
		{
			TypeConverter converter=TypeDescriptor.GetConverter(typeof(ActionAppearanceOptions));
			ActionAppearanceOptions both=ActionAppearanceOptions.NoToolText|ActionAppearanceOptions.HideShortcut;
			// TypeDescriptor finds FlagsEnumConverter for this enum.
			Assert.IsType<FlagsEnumConverter>(converter);
			Assert.Equal("NoToolText, HideShortcut",converter.ConvertToString(both));
			Assert.Equal(both,converter.ConvertFromString("NoToolText, HideShortcut"));

			Action action=new Action();
			using(PropertyGrid grid=new PropertyGrid())
			{
				grid.SelectedObject=action;
				// The selected item may be nested, so the loop climbs to the root before looking
				// up categories by name.
				GridItem root=grid.SelectedGridItem;
				while(root.Parent!=null)
				{
					root=root.Parent;
				}
				GridItemCollection flags=root.GridItems["Appearance"].GridItems["AppearanceOptions"].GridItems;
				// Only the three non-zero flags become sub-properties; None does not.
				Assert.Equal(3,flags.Count);
				PropertyDescriptor hideShortcut=flags["HideShortcut"].PropertyDescriptor;
				Assert.Equal("Do not provide Shortcut for menu items and other components.",hideShortcut.Description);

				// Setting HideShortcut writes through the grid's context into
				// action.AppearanceOptions; the default already held NoToolText, so the result is
				// both flags.
				hideShortcut.SetValue(action.AppearanceOptions,true);
				Assert.Equal(both,action.AppearanceOptions);
				// Clearing NoToolText leaves HideShortcut alone.
				flags["NoToolText"].PropertyDescriptor.SetValue(action.AppearanceOptions,false);
				Assert.Equal(ActionAppearanceOptions.HideShortcut,action.AppearanceOptions);
				Assert.Equal(true,hideShortcut.GetValue(action.AppearanceOptions));
			}
		}

		[Fact]
		public void FolderTreeReadsBackInOrderAndDropsRemovedEntries()
		{
			CustomBuilder builder=new CustomBuilder();
			BuildingFolder file=new BuildingFolder();
			BuildingFolder edit=new BuildingFolder();
			BuildingFolder recent=new BuildingFolder();
			builder.Folders.Add(file);
			builder.Folders.Add(edit);
			file.SubFolders.Add(recent);
			BuildingFolder.BuildingAction open=new BuildingFolder.BuildingAction(file.ActionsContainer);
			BuildingFolder.BuildingAction save=new BuildingFolder.BuildingAction(file.ActionsContainer);
			open.Action=new Action();
			save.Action=new Action();

			// Both actions joined file's container when they were constructed, so adding save
			// again keeps its place at 1 and the count at 2.
			Assert.Equal(1,file.Actions.Add(save));
			Assert.Equal(2,file.Actions.Count);
			Assert.Same(open,file.Actions[0]);
			Assert.Same(recent,file.SubFolders[0]);
			Assert.Same(edit,builder.Folders[1]);

			// Replacing index 1 puts recent where edit was, and file stays at 0.
			builder.Folders[1]=recent;
			Assert.Same(file,builder.Folders[0]);
			Assert.Same(recent,builder.Folders[1]);
			// With file removed, recent moves to index 0 and one folder remains.
			file.Remove();
			// Clearing open's action drops it from file.Actions, so save moves to index 0.
			open.Action=null;
			Assert.Same(recent,builder.Folders[0]);
			Assert.Equal(1,builder.Folders.Count);
			Assert.Same(save,file.Actions[0]);
			Assert.Equal(1,file.Actions.Count);
		}
	}
}
