/*
 * Moves a cloud sideways by speed each frame and, once it passes x = ±20, puts it in
 * Model.menuClouds so PrefabGenerator can pop, reset and respawn it. reset gives it a random
 * sprite from eleven slots, and indexOf keeps the cloud from being added twice while it stays out
 * of range.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Cloud : AbstractGameObject
{
	public Sprite cloud1;
	public Sprite cloud2;
	public Sprite cloud3;
	public Sprite cloud4;
	public Sprite cloud5;
	public Sprite cloud6;
	public Sprite cloud7;
	public Sprite cloud8;
	public Sprite cloud9;
	public Sprite cloud10;
	public Sprite cloud11;
	public virtual void Start()
	{
		this.reset();
	}
	
	public virtual void Update()
	{
		// Speed sign follows the facing: negative when turned 180 degrees about y, positive at 0.
		if (transform.rotation.y * 180 == 180 && this.speed > 0)
		{
			this.speed = this.speed * -1;
		}
		else if (transform.rotation.y * 180 == 0 && this.speed < 0)
		{
			this.speed = this.speed * -1;
		}
		{
			float x;
			Vector3 positionVector;
			// speed is added once per frame, not scaled by Time.deltaTime, so the drift rate
			// follows the frame rate.
			x = transform.position.x + this.speed;
			positionVector = transform.position;
			positionVector.x = x;
			transform.position = positionVector;
		}
		if (transform.position.x >= 20 || transform.position.x <= - 20)
		{
			// Update keeps running while the cloud waits out of range, so this check stops it
			// being pushed again on every frame.
			if (this.indexOf(Model.menuClouds as UnityScript.Lang.Array, this) == - 1)
			{
				(Model.menuClouds as UnityScript.Lang.Array).Push(this);
			}
		}
	}
	
	public override void reset()
	{
		SpriteRenderer spriteRenderer;
		int randomCloud;
		spriteRenderer = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		// The int overload of Random.Range excludes its upper bound, so this yields 1 to 11.
		randomCloud = UnityEngine.Random.Range(1, 12);
		// E.g. a roll of 7 shows cloud7; each possible roll matches exactly one branch.
		if (randomCloud == 1)
		{
			spriteRenderer.sprite = this.cloud1;
		}
		else if (randomCloud == 2)
		{
			spriteRenderer.sprite = this.cloud2;
		}
		else if (randomCloud == 3)
		{
			spriteRenderer.sprite = this.cloud3;
		}
		else if (randomCloud == 4)
		{
			spriteRenderer.sprite = this.cloud4;
		}
		else if (randomCloud == 5)
		{
			spriteRenderer.sprite = this.cloud5;
		}
		else if (randomCloud == 6)
		{
			spriteRenderer.sprite = this.cloud6;
		}
		else if (randomCloud == 7)
		{
			spriteRenderer.sprite = this.cloud7;
		}
		else if (randomCloud == 8)
		{
			spriteRenderer.sprite = this.cloud8;
		}
		else if (randomCloud == 9)
		{
			spriteRenderer.sprite = this.cloud9;
		}
		else if (randomCloud == 10)
		{
			spriteRenderer.sprite = this.cloud10;
		}
		else if (randomCloud == 11)
		{
			spriteRenderer.sprite = this.cloud11;
		}
	}
	
	/// <summary>
	/// Linear scan with object.Equals; returns the first matching index, or -1 when the item is
	/// absent or the array is empty.
	/// </summary>
	private int indexOf(UnityScript.Lang.Array array, object item)
	{
		int index;
		index = 0;
		for (; index < array.length; index ++)
		{
			if (object.Equals(array[index], item))
			{
				return index;
			}
		}
		return - 1;
	}
}
