using UnityEngine;

[System.Serializable]public class ShootAnim : MonoBehaviour 
{
	private Animator _animator;	
		
	public void Start () 
	{		
		_animator = GetComponent(typeof(Animator)) as Animator;
		// Freeze, then shoot() restarts playback at normal speed.
		_animator.speed = 0;
		shoot();		
	}	
	
	public void Update () 
	{
		// Destroys itself just before normalizedTime reaches 1, the end of one play, so the
		// animation plays once.
		if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 - 0.01f) Destroy(gameObject);
	}
	
	public void shoot()
	{
		int state = 0;
		_animator.speed = 1;
		_animator.Play(state);

	}
	
}
