using System;
using System.Diagnostics;


namespace Nettention.Proud
{
	/// <summary>
	/// Struct to get a current time
	/// </summary>
	public class PreciseCurrentTime
	{
		/// <summary>
		/// To get current time
		/// </summary>
		static object timeCritSec = new object();
		/// <summary>
		/// To calculate current time
		/// </summary>
		
		static long baseTime = 0;
		
		/// <summary>
		/// Return current time in milli second unit
		/// </summary>
		static public long GetTimeMs()
		{
			// The lock keeps two first calls from each setting their own base time.
			lock(timeCritSec)
			{
				long t = Stopwatch.GetTimestamp();
				if(baseTime == 0)
					baseTime = t;
				// Stopwatch.Frequency is ticks per second, so this gives milliseconds. The first
				// call returns 0, and 2.5 s later the result is 2500.
				return (long)((t - baseTime) * 1000.0 / Stopwatch.Frequency);
			}
		}
	}
}
