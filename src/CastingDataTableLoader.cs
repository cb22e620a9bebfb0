/*
 * Swaps the upper and lower four bits of a single character's byte and keeps the result only in a
 * local variable.
 */
using UnityEngine;
using DataTable;
public class CastingDataTableLoader
{
	void Start ()
	{
		byte HighMask = 240;
		byte LowMask = 15;
		char item = 'a';
		byte high = (byte)(((byte)(item)) & HighMask);
		byte low = (byte)(((byte)(item)) & LowMask);
		item = (char)((byte)((high >> 4) & LowMask) | (byte)((low << 4) & HighMask));
	}
    
	
	void Update ()
	{
	
	}
}
