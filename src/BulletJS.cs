using System;
using UnityEngine;

[AddComponentMenu("ControlFreak-Demos-JS/BulletJS")]
[Serializable]
public class BulletJS : MonoBehaviour {
	
	private GunJS gun;
	public float maxLifetime = 5.0f;			
	private float lifetime = 0;
	
	public virtual  void  Init ( GunJS gun  ){
		this.gun = gun;

		lifetime = 0; // time the bullet is alive
	}
	
	public virtual  void FixedUpdate (){
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so lifetime counts simulated
		// seconds.
		lifetime += Time.deltaTime;
		
		// destroy the bullet after maxLifetime seconds
		if(lifetime > maxLifetime )	Destroy(gameObject);
	}
	
	/// <summary>
	/// Any trigger destroys the bullet.
	/// </summary>
	public virtual  void  OnTriggerEnter ( Collider objectHit  ){
		// destroy the bullet
		Destroy (gameObject);
	}
	

	public virtual  void Main (){}
}
