using System;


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
				long t = DateTime.Now.Ticks;
				if(baseTime == 0)
					baseTime = t;
				// Ticks are 100 ns, so dividing by 10000 gives milliseconds. The first call
				// returns 0, and 25,000,000 ticks later the result is 2500.
				return (t - baseTime) / 10000;
			}
		}
	}
}
