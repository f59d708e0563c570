/*
 * Builds one window whose menu items, toolbar buttons and controls all run actions held in a
 * single ActionList, and prints a line for each Execute. NewAction gives each action its text,
 * tooltip and the WriteExecute handler and registers it in actionList, so actionList must exist
 * before the first call. AddItems, the toolbar loop and Place each create a target and link it
 * with SetAction. Place stacks controls downward through the shared top field, so ClientSize is
 * set only after the last Place call. Everything created with components is disposed together with
 * the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Action = JalveVex.Windows.Actions.Action;
using Shortcut = JalveVex.Windows.Shortcuts.Shortcut;

namespace JalveVex.Windows.Actions.Example
{
	/// <summary>
	/// A host program's part: one form whose menu, toolbar and controls run actions from one
	/// ActionList. Each Execute writes a line to standard output.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Owns the list, the actions and the tooltip components; Dispose(bool) releases them with
		/// the form.
		/// </summary>
		private readonly Container components=new Container();
		private readonly ActionList actionList;
		private readonly TextBox textBox=new TextBox();
		/// <summary>
		/// Y position for the next control Place adds; it starts at 40 and grows by 30 per call.
		/// </summary>
		private int top=40;

		public MainForm()
		{
			Text="Actions example";
			actionList=new ActionList(components);
			Action newAction=NewAction("&New","Creates a document");
			newAction.Shortcut.Keys=Keys.Control|Keys.N;
			// The default options include NoToolText, as CoreTests shows, so clearing them lets
			// this action's toolbar button show its text.
			newAction.AppearanceOptions=ActionAppearanceOptions.None;
			Action open=NewAction("&Open","Opens a document");
			open.Shortcut.Keys=Keys.Control|Keys.O;
			Shortcut f3=new Shortcut();
			f3.Keys=Keys.F3;
			// Either Ctrl+O or F3 now runs Open, as the key-press test checks for secondary
			// shortcuts.
			open.SecondaryShortcuts.Add(f3);
			Action save=NewAction("&Save","Saves the text");
			// The handler runs on each application idle pass, so Save follows the text box as the
			// user types.
			save.Update+=new ActionUpdateEventHandler(UpdateSave);
			Action exit=NewAction("E&xit","");
			exit.Execute+=new ActionExecuteEventHandler(Exit);
			Action bold=NewAction("&Bold","Bold text");
			// ExecuteAction then toggles Checked, which the linked CheckBox and menu item show.
			bold.AutoCheck=true;
			Action left=NewAction("&Left","");
			Action center=NewAction("&Center","");
			Action right=NewAction("&Right","");
			// A shared GroupIndex makes the three actions behave like radio buttons: checking one
			// unchecks the others in the same container, here components.
			left.GroupIndex=center.GroupIndex=right.GroupIndex=1;
			// Created without NewAction, so it has no Execute handler; the tests show that a
			// control linked to such an action comes out disabled.
			Action unhandled=new Action(components);
			unhandled.Text="No handler";
			actionList.Actions.Add(unhandled);

			MenuItem file=new MenuItem("&File");
			MenuItem view=new MenuItem("&View");
			Menu=new MainMenu(new MenuItem[] {file,view});
			AddItems(file,new Action[] {newAction,open,save,exit});
			AddItems(view,new Action[] {bold,left,center,right});

			ToolBar toolBar=new ToolBar();
			toolBar.ShowToolTips=true;
			Controls.Add(toolBar);
			// ShowToolTips must be on for the buttons to show each action's ToolTipText.
			foreach(Action action in new Action[] {newAction,open,bold})
			{
				ToolBarButton button=new ToolBarButton();
				toolBar.Buttons.Add(button);
				actionList.SetAction(button,action);
			}

			Place(new Button(),newAction);
			Place(new Button(),save);
			Place(new CheckBox(),bold);
			Place(new RadioButton(),left);
			Place(new RadioButton(),center);
			Place(new RadioButton(),right);
			// A TextBox keeps its own text when linked, so typing still works and drives
			// UpdateSave.
			Place(textBox,NewAction("Text box","Type here to enable Save"));
			Place(new Label(),unhandled);

			// Copies the ToolTipText of each linked control's action into the ToolTip, and follows
			// later changes.
			ActionListToolTip toolTips=new ActionListToolTip(components);
			toolTips.ActionList=actionList;
			toolTips.ToolTip=new ToolTip(components);
			// Eight Place calls end with top at 40+8*30=280, so the client area is 300 by 280.
			ClientSize=new System.Drawing.Size(300,top);
		}

		private Action NewAction(string text, string toolTipText)
		{
			Action action=new Action(components);
			action.Text=text;
			action.ToolTipText=toolTipText;
			action.Execute+=new ActionExecuteEventHandler(WriteExecute);
			actionList.Actions.Add(action);
			return action;
		}

		private void AddItems(MenuItem menu, Action[] actions)
		{
			foreach(Action action in actions)
			{
				MenuItem item=new MenuItem();
				menu.MenuItems.Add(item);
				actionList.SetAction(item,action);
			}
		}

		private void Place(Control control, Action action)
		{
			// With top at 40, the first control spans y 40 to 64, and the next starts at 70.
			control.SetBounds(10,top,200,24);
			top+=30;
			Controls.Add(control);
			actionList.SetAction(control,action);
		}

		private void WriteExecute(object sender, ActionExecuteEventArgs e)
		{
			// e.Sender is the object that triggered the action, so choosing Open from the menu
			// prints "Execute Open from MenuItem".
			Console.WriteLine("Execute "+e.Action.GetTextWithoutMnemonics()+" from "+e.Sender.GetType().Name);
			// Flushing makes each line appear at once even when output is redirected.
			Console.Out.Flush();
		}

		private void UpdateSave(object sender, ActionUpdateEventArgs e)
		{
			e.Action.Enabled=textBox.Text.Length>0;
		}

		private void Exit(object sender, ActionExecuteEventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
