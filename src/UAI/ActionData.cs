namespace UAI
{
	/// <summary>
	/// The state of the action an entity carries out: its target and the task's flags.
	/// </summary>
	public struct ActionData
	{
		public object Target;

		public bool Started;

		public bool Executing;

		public bool Initialized;

		public bool Failed;

		/// <summary>The task of the chosen action that runs.</summary>
		public UAITaskBase CurrentTask;

		public void ClearData()
		{
			this = default(ActionData);
		}
	}
}
