/*
 * Base component: public speed, state returning 0, and empty reset and changeState hooks.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class AbstractGameObject : MonoBehaviour
{
	public float speed;
	public virtual int state
	{
		get
		{
			return 0;
		}
	}
	public virtual void reset()
	{
	}
	public virtual void changeState()
	{
	}
}
