/*
 * Holds one level's settings: its time limit, how many regular birds, pro birds and bombers to
 * launch, and a spawn interval.
 */
using UnityEngine;

[System.Serializable]public class LevelVO 
{
	public float levelTime;
	public int numberOfRegularBirds;	
	public int numberOfProBirds;
	public int numberOfBombers;
	public float spawnInterval;
	
	public LevelVO(float time, int regularBirds, int proBirds, int bombers, float interval)
	{
		levelTime = time;
		numberOfBombers = bombers;
		numberOfProBirds = proBirds;
		numberOfRegularBirds = regularBirds;
		spawnInterval = interval;
	}
}
