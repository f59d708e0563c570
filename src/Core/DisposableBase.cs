using System;

namespace JalveVex.Core
{
	/// <summary>
	/// The states of a DisposableBase.
	/// </summary>
	public enum DisposableState
	{
		Alive,
		Disposed
	}

	/// <summary>
	/// Base of disposable objects. Dispose runs Dispose(true) once and only then marks the object
	/// Disposed, so overrides may still use its members; the finalizer runs Dispose(false).
	/// </summary>
	public abstract class DisposableBase : IDisposable
	{
		private DisposableState _disposableState=DisposableState.Alive;

		~DisposableBase()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			if(_disposableState==DisposableState.Alive)
			{
				Dispose(true);
				_disposableState=DisposableState.Disposed;
				GC.SuppressFinalize(this);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		protected void CheckDisposed(string objectName)
		{
			if(_disposableState==DisposableState.Disposed)
			{
				throw new ObjectDisposedException(objectName);
			}
		}

		protected DisposableState DisposableState
		{
			get 
			{
				return _disposableState;
			}
		}
	}
}
