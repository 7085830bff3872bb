/*
 * Each frame scales the object to the screen, pins its centre to the main camera's top-right
 * corner and spins it one degree about world z.
 */
using System;
using System.Linq;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SunScript : MonoBehaviour
{
	public virtual void Start()
	{
		this.updateScale();
	}
	
	public virtual void Update()
	{
		this.updateScale();
	}
	
	private void updateScale()
	{
		float width;
		float height;
		float scaleWidth;
		width = Screen.width;
		height = Screen.height;
		// At 1280x720, max(2, 1.5) = 2 gives a scale of 4.2.
		scaleWidth = 2.1f * Mathf.Max(width / 640f, height / 480f);
		transform.localScale = new Vector3(scaleWidth, scaleWidth, 1);
		Vector3 topRight;
		topRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 1));
		{
			float valueX;
			Vector3 positionVector;
			valueX = topRight.x;
			positionVector = transform.position;
			positionVector.x = valueX;
			transform.position = positionVector;
		}
		{
			float valueY;
			Vector3 positionVector;
			valueY = topRight.y;
			positionVector = transform.position;
			positionVector.y = valueY;
			transform.position = positionVector;
		}
		// One degree per frame, so the spin speed follows the frame rate.
		transform.Rotate(0, 0, 1, Space.World);
	}
	
	public virtual void Main()
	{
	}
}
