/*
 * Plain pair of a level's list index and its board dimension.
 */
using UnityEngine;

public class LevelShortInfo {
	public int index;
	public int dimention;
}
