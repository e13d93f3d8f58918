using UnityEngine;

public class BKUtils {
	
	public static void shuffleArray<T> (T[] array) 
	{
		// The game's shared generator, so each call draws a new order.
		System.Random rng = ThreadSafeRandom.ThisThreadsRandom;
		int n = array.Length;
	    for (int i = 0; i < n; i++)
	    {
	        // r is drawn from i..n-1, a Fisher-Yates step; NextDouble is below 1, so r never
	        // reaches n.
	        int r = i + (int)(rng.NextDouble() * (n - i));
	        T t = array[r];
	        array[r] = array[i];
	        array[i] = t;
	    }		
	}

	public static int getHoursSince1601()
	{
		// ToFileTimeUtc converts local Now to UTC, so the result does not depend on time zone.
		System.DateTime now = System.DateTime.Now;

		// Get the FileTime (100-nanosecond intervals since January 1, 1601 UTC)
		long lt1 = now.ToFileTimeUtc(); 
		
		// Change to Milliseconds
		double t1 = (lt1/10000.0); 
		
		// milliseconds to 
		// seconds to
		// minutes  to		
		// Hours since January 1, 1601 (UTC)
		double hours = t1/1000.0/60.0/60.0;
		
		return (int)System.Math.Floor( hours );
	}

	public static int getSecondsSince2010()
	{
		// This date is Unspecified kind and ToFileTimeUtc treats it as local time.
		System.DateTime _2010 = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
		long seconds2010  = _2010.ToFileTimeUtc() / 10000L / 1000L;
		System.DateTime now = System.DateTime.Now;
		long currentSeconds  = now.ToFileTimeUtc() / 10000L / 1000L;
		
		long secondsElapsed = 0;
		
		if (currentSeconds > seconds2010) 
		{
			secondsElapsed = currentSeconds - seconds2010;
			// Values that do not fit in int return 0 rather than overflowing.
			if (secondsElapsed < 2147483647L && secondsElapsed > 0L) 
				return (int)secondsElapsed;
			return 0;
		} 
		return 0;
	}
	
	public enum FillDirection {
		LEFT,
		RIGHT,
		TOP,
		BOTTOM,
	}
	
	public static void setUIPanelFill (UIPanel panel, float width, float height, float percent, FillDirection direction = FillDirection.LEFT)
	{
		float newWidth = width * percent / 100;
		float newHeight = height * percent / 100;
		
		// Rounds toward zero to an even number: 37.5 % 2 is 1.5, giving 36.
		newWidth += -newWidth % 2;
		newHeight += -newHeight % 2;
		
		switch(direction) {
		case FillDirection.BOTTOM:
			// Sizes and offsets are centered: full height 100 at 40% yields height 40 offset by
			// -30, y pointing up.
			panel.SetRect(0, (-height + newHeight) / 2, width, newHeight);
			break;
		case FillDirection.LEFT:
			panel.SetRect((-width + newWidth) / 2, 0, newWidth, height);
			break;
		case FillDirection.RIGHT:
			panel.SetRect((width - newWidth) / 2, 0, newWidth, height);
			break;
		case FillDirection.TOP:
			panel.SetRect(0, (height - newHeight) / 2, width, newHeight);
			break;
		}
	}
}
