/*
 * Plain record of a level's current and best time and extra-click counts, per dimension.
 */
using UnityEngine;

public class LevelResults {
	public int    dimention; 
	public long   time;
	public long   bestTime;
	public int    extraClicksCount;
	public int    bestExtraClicksCount;
}
