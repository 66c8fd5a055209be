/*
 * marshal_context keeps a list of objects and, when disposed explicitly, calls Dispose on each
 * entry that implements IDisposable in list order, skipping the rest. context_node_base marks
 * nodes as needing a context through a static flag.
 */
using System;
using System.Collections.Generic;

namespace msclr.interop
{
	// Base class for all context nodes
	internal class context_node_base
	{
		public static bool _Needs_Context = true;

		public context_node_base()
		{
		}
	} //context_node_base

	internal class marshal_context : IDisposable
	{
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		public marshal_context()
		{
		}

		private void CleanUp()
		{
			LinkedList<object>.Enumerator I_list = this._clean_up_list.GetEnumerator();
			if (I_list.MoveNext())
			{
				do
				{
					IDisposable I_done = I_list.Current as IDisposable;
					if (I_done != null)
					{
						I_done.Dispose();
					} //if
				} while (I_list.MoveNext());
			} //if
		}

		protected virtual void Dispose(bool explicitDispose)
		{
			if (explicitDispose)
				CleanUp();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public class CleanupScope
		{
			public CleanupScope()
			{
			}
		}
	} //marshal_context

	internal class NoContextNode : context_node_base
	{
		/// <summary>
		/// Hides rather than overrides the base flag, so the value seen depends on the static type
		/// named in the lookup.
		/// </summary>
		public new static bool _Needs_Context = false;

		public NoContextNode()
		{
		}
	}
} //msclr.interop
