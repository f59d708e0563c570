/*
 * Static hub for the pieces the action framework shares across the process: a registered window
 * message id, one executor, one link factory and a list manager created on demand. The static
 * constructor runs once before first use. It registers the message under its fixed string, builds
 * the executor and factory, and creates a link registrar without keeping the instance.
 */
using System;
using System.Runtime.InteropServices;


namespace JalveVex.Windows.Actions.Internals
{
	/// <summary>
	/// Summary description for ActionCore.
	/// </summary>
	public sealed class ActionCore
	{
		private const string							ActionMessageString		= "{B699576D-54A5-4528-9D47-4A8C9C8FC204}";
		private static readonly int						_actionMessage;	
		private static readonly ActionExecutor			_executor;
		private static readonly ActionLinkFactory		_linkFactory;
		private static ActionListManager				_man;
	
		[DllImport("USER32.DLL",EntryPoint="PostMessageA",ExactSpelling=true,CharSet=CharSet.Ansi,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		internal static extern bool PostMessage(IntPtr hWnd, int msg,IntPtr wParam, IntPtr lParam);
		
		[DllImport("USER32.DLL",EntryPoint="RegisterWindowMessageA",ExactSpelling=true,CharSet=CharSet.Ansi,SetLastError=true,CallingConvention=CallingConvention.StdCall)]
		internal static extern int RegisterWindowMessage(string lpString);

		static ActionCore()
		{
			_actionMessage					= ActionCore.RegisterWindowMessage(ActionMessageString);
			_executor						= new ActionExecutor();
			_linkFactory					= new ActionLinkFactory();
			_man							= null;
			new StandardActionLinkRegistrar();
		}

		private ActionCore()
		{
		}

		/// <summary>
		/// The field is cleared before Dispose runs, so any Manager read reached during disposal
		/// builds a new manager rather than returning the one being torn down.
		/// </summary>
		internal static void DisposeGlobals()
		{
			ActionListManager man	= _man;
			
			_man					= null;
			
			man.Dispose();

			GC.Collect();
		}
		
		internal static int ActionMessage
		{
			get
			{
				return _actionMessage;
			}
		}

		internal static ActionExecutor Executor
		{
			get
			{
				return _executor;
			}
		}

		public static ActionLinkFactory LinkFactory
		{
			get
			{
				return _linkFactory;
			}
		}

		/// <summary>
		/// Created lazily, so the manager is rebuilt on the next read after DisposeGlobals.
		/// </summary>
		internal static ActionListManager Manager
		{
			get
			{
				if (_man == null)
					{
					_man				= new ActionListManager();
					}

				return _man;
			}
		}
	}
}
