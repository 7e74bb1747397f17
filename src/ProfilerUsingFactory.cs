using System;
using System.Diagnostics;

/// <summary>
/// Times a block of code: Profile starts a sample, disposing it ends the sample, and the time is
/// added to the section's total.
/// </summary>
public static class ProfilerUsingFactory
{
	public static readonly System.Collections.Generic.Dictionary<string, TimeSpan> Totals = new System.Collections.Generic.Dictionary<string, TimeSpan>();

	public static IDisposable Profile(string _section)
	{
		return new ProfilerUsingFactory.Sample(_section);
	}

	private sealed class Sample : IDisposable
	{
		private readonly string section;

		private readonly Stopwatch watch = Stopwatch.StartNew();

		public Sample(string _section)
		{
			this.section = _section;
		}

		public void Dispose()
		{
			TimeSpan total;
			lock (ProfilerUsingFactory.Totals)
			{
				ProfilerUsingFactory.Totals.TryGetValue(this.section, out total);
				ProfilerUsingFactory.Totals[this.section] = total + this.watch.Elapsed;
			}
		}
	}
}
