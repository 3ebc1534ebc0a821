/*
 * Event data whose Cancel flag a startup handler sets to stop the run.
 */
using System;

namespace ConsoleLibrary
{

	public class CancelEventArgs : EventArgs
	{

		private bool cancel;

		public CancelEventArgs()
		{
		}

		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}
}
