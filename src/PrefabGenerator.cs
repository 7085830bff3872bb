/*
 * Spawns birds (type 0) or clouds (any other type) every interval seconds, reusing an object from
 * Model.menuBirds or Model.menuClouds when one is waiting, and instantiating the prefab only when
 * that list is empty.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PrefabGenerator : MonoBehaviour
{
	public float interval;
	public Transform prefab;
	public int type;
	private UnityScript.Lang.Array _array;
	private Model model;
	private Vector3 _spawnPoint1;
	private Vector3 _spawnPoint2;
	public PrefabGenerator()
	{
		this.interval = 2;
	}
	
	public virtual void Start()
	{
		this.model = Model.getInstance();
		// The first call comes interval seconds later, after Start has set _array and the spawn
		// points below.
		this.InvokeRepeating("createPrefab", this.interval, this.interval);
		this._array = this.type == 0 ? Model.menuBirds : Model.menuClouds;
		this._spawnPoint1 = this.type == 0 ? new Vector3(- 10, 2, 2) : new Vector3(- 10, 3.5f, 2);
		this._spawnPoint2 = this.type == 0 ? new Vector3(10, 1, 2) : new Vector3(10, 4, 2);
	}
	
	private void createPrefab()
	{
		if (this._array.length == 0)
		{
			// Range(0, 100) yields 0 to 99, so each side is picked 50 times in 100.
			if (UnityEngine.Random.Range(0, 100) % 2 == 0)
			{
				UnityEngine.Object.Instantiate(this.prefab, this._spawnPoint1, Quaternion.identity);
			}
			else
			{
				UnityEngine.Object.Instantiate(this.prefab, this._spawnPoint2, Quaternion.Euler(0, 180, 0));
			}
		}
		else
		{
			AbstractGameObject pooledObject;
			pooledObject = this._array.Pop() as AbstractGameObject;
			pooledObject.reset();
			if (UnityEngine.Random.Range(0, 100) % 2 == 0)
			{
				pooledObject.transform.position = this._spawnPoint1;
				pooledObject.transform.rotation = Quaternion.Euler(0, 0, 0);
			}
			else
			{
				// Right-side objects face 180 degrees and move left, so speed is made negative
				// here; left-side ones keep their sign.
				if (pooledObject.speed >= 0)
				{
					pooledObject.speed = pooledObject.speed * -1;
				}
				pooledObject.transform.position = this._spawnPoint2;
				pooledObject.transform.rotation = Quaternion.Euler(0, 180, 0);
			}
		}
	}
}
