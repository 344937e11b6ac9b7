/*
 * Adds up wall-clock time across StartTimer and PauseTimer pairs and reports when the total is
 * strictly greater than the interval.
 */
using UnityEngine;

public class TimeInterval
{
	System.TimeSpan _interval;
	System.DateTime _time;
	
	System.TimeSpan _summedSpan;
	
	public TimeInterval( System.TimeSpan _span )
	{
		_interval = _span; Reset ();
	}
	
	public bool IsReached()
	{
		if( _summedSpan > _interval )
		{
			return true;
		}

		return false;
	}

	public void StartTimer()
	{
		_time = System.DateTime.Now;
	}

	public void PauseTimer()
	{
		// Each pause adds the time since the last StartTimer.
		_summedSpan += System.DateTime.Now - _time;
	}

	public void Reset()
	{
		_summedSpan = new System.TimeSpan (0, 0, 0);
	}
}
