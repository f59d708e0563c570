/*
 * Base types that bind an action to a target object and route execution and refreshes between
 * them. A link is built by reflection and then given its AfterConstruction hook. A user event
 * calls OnExecute, which hands the link to the shared executor, and PerformExecute runs the action
 * on the target. For component targets, refreshes are wrapped in designer change notifications,
 * and disposing the component unlinks it from the action.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace JalveVex.Windows.Actions.Internals
{
	[ImmutableObject(true)]
	public abstract class ActionLink : JalveVex.Core.DisposableBase
	{
		private Action _action;
		private object _target;

		protected abstract void UpdateTarget();

		protected ActionLink(object target, Action action)
		{
			_target=target;
			_action=action;
		}

		protected virtual void AfterConstruction(){}

		internal void Construct()
		{
			AfterConstruction();
		}

		/// <summary>
		/// Accepts public or non-public constructors taking (target, action), so subclasses can
		/// keep theirs protected; the hook runs only after the constructor has finished.
		/// </summary>
		internal static ActionLink CreateSpecifiedActionLink(Type actionLinkType,object target,Action action)
		{
			ActionLink link=(ActionLink)Activator.CreateInstance(actionLinkType,
				BindingFlags.CreateInstance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance,null,
				new object[] {target,action},null);
			if(link!=null)
			{
				link.Construct();
			}
			return link;
		}

		/// <summary>
		/// The executor is told only on explicit disposal, while the references are dropped on both
		/// paths.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				ActionCore.Executor.ActionLinkDisposed(this);
			}
			_target=null;
			_action=null;
		}

		/// <summary>
		/// The base passes false to the executor; subclasses override this to change that flag.
		/// </summary>
		protected virtual bool IsLazyExecutionRequired()
		{
			return false;
		}

		protected virtual void OnExecute()
		{
			CheckDisposed("ActionLink");
			ActionCore.Executor.ExecuteLink(this,IsLazyExecutionRequired());
		}

		internal void PerformExecute()
		{
			CheckDisposed("ActionLink");
			Action.ExecuteAction(this.Target);
		}

		internal void PerformUpdateTarget()
		{
			UpdateTarget();
		}

		public Action Action
		{
			get 
			{
				CheckDisposed("ActionLink");
				return _action;
			}
		}
		public object Target
		{
			get 
			{
				CheckDisposed("ActionLink");
				return _target;
			}
		}
	}

	public abstract class ComponentActionLink : ActionLink
	{
		protected abstract void UpdateComponent();

		protected ComponentActionLink(IComponent component,Action action):base(component,action)
		{
			Component.Disposed+=new System.EventHandler(ComponentDisposed);
		}

		private void ComponentChanged()
		{
			IComponentChangeService service=GetIComponentChangeService();
			if(service!=null)
			{
				service.OnComponentChanged(Target,null,null,null);
			}
		}

		private void ComponentChanging()
		{
			IComponentChangeService service=GetIComponentChangeService();
			if(service!=null)
			{
				service.OnComponentChanging(Target,null);
			}
		}

		private void ComponentDisposed(object sender, System.EventArgs e)
		{
			Action.UnlinkFrom(sender);
		}
	
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				Component.Disposed-=new System.EventHandler(ComponentDisposed);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns a service only when the action is sited in design mode and the site supplies a
		/// designer host; otherwise the change notifications are skipped.
		/// </summary>
		private IComponentChangeService GetIComponentChangeService()
		{
			if(Action.Site!=null&&Action.Site.DesignMode)
			{
				IDesignerHost host=Action.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if(host!=null)
				{
					return host.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				}
			}
			return null;
		}

		/// <summary>
		/// ComponentChanged sits in finally, so the designer hears of the change even when
		/// UpdateComponent throws.
		/// </summary>
		protected sealed override void UpdateTarget()
		{
			ComponentChanging();
			try
			{
				UpdateComponent();
			}
			finally
			{
				ComponentChanged();
			}
		}

		public IComponent Component
		{
			get 
			{
				return (IComponent)Target;
			}
		}
	}
}
