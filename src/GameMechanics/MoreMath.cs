/*
 * Moves a value a fixed step toward a target without overshooting: lerp(5, 2, 4) gives 2, not 1.
 */
using UnityEngine;

public class MoreMath{
	
	public static float lerp ( float start, float finish, float amount ){
		
		float ret = start;
		
		if ( ret > finish )	{
			ret -= amount;
			if ( ret < finish )	ret = finish;
		}
		
		if ( ret < finish )	{
			ret += amount;
			if ( ret > finish )	ret = finish;
		}
		
		return ret;
	}
}
