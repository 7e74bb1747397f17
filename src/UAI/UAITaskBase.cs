/*
 * Base class for AI tasks. Init marks the action data as initialized, not started and not
 * executing, and runs initializeParameters only on a task instance's first Init. Start marks the
 * action started and executing, Stop clears executing, and Reset clears the data. Subclasses read
 * their XML attributes from Parameters inside initializeParameters.
 */
using System.Collections.Generic;

namespace UAI
{
	public class UAITaskBase
	{
		public Dictionary<string, string> Parameters = new Dictionary<string, string>();

		private bool parametersProcessed;

		private string name;

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public virtual void Init(Context _context)
		{
			_context.ActionData.Initialized = true;
			_context.ActionData.Started = false;
			_context.ActionData.Executing = false;
			if (!this.parametersProcessed)
			{
				this.initializeParameters();
				this.parametersProcessed = true;
			}
		}

		protected virtual void initializeParameters()
		{
		}

		public virtual void Start(Context _context)
		{
			_context.ActionData.Started = true;
			_context.ActionData.Executing = true;
		}

		public virtual void Update(Context _context)
		{
		}

		public virtual void Stop(Context _context)
		{
			_context.ActionData.Executing = false;
		}

		public virtual void Reset(Context _context)
		{
			_context.ActionData.ClearData();
		}
	}
}
