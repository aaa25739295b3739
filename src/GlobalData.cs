/*
 * Initalize only sets a once-only flag, and repeated calls return immediately.
 */
using UnityEngine;


public class GlobalData 
{
	static private bool m_Initialized = false;

	public static void Initalize ()
	{
		if(m_Initialized)
			return;
		m_Initialized = true;
	}
}
