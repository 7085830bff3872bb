/*
 * Every birdsSpawnInterval seconds (default 2, first call after one interval), instantiates
 * birdPrefab at (-10, 3.8, 0) with no rotation; Update and Main do nothing.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class AnimationsScript : MonoBehaviour
{
	public float birdsSpawnInterval;
	public Transform birdPrefab;
	public AnimationsScript()
	{
		this.birdsSpawnInterval = 2;
	}
	
	public virtual void Start()
	{
		this.InvokeRepeating("createBird", this.birdsSpawnInterval, this.birdsSpawnInterval);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void createBird()
	{
		UnityEngine.Object.Instantiate(birdPrefab, new Vector3(- 10, 3.8f, 0), Quaternion.Euler(0, 0, 0));
	}
	
	public virtual void Main()
	{
	}
}
