/*
 * Moves a fired shell along its own facing at a speed recomputed every frame from the Model's gun
 * upgrade, so upgrades reach shells already in flight. A hit on a live bird or paratrooper stops
 * the shell, scores, and starts its animator; the shell is destroyed when that animation ends.
 * Leaving view also destroys it and resets the no-miss streak.
 */
using UnityEngine;
using System;

[Serializable]
public class Ammo : MonoBehaviour
{

	public Transform ammonPrefab;
	
	public double speed = 1;
	
	public double angle = 90;
	
	public AudioClip hitSound;
	
	public AudioSource audio1;
	
	bool birdCollided;
	
	bool trooperCollided;
	
	private Vector3 _speedVector;
	private Model model;
	private GameObject gun;
	private int _killed;
	private int _killedParatroopers;
	private Animator _animator;
	private bool _ableToDestroy = true;

	void Start()
	{
		model = Model.getInstance();
	
		_animator = GetComponent(typeof(Animator)) as Animator;
		// The animator is held at speed zero so the hit animation waits until a collision sets it
		// to 1.
		_animator.speed = 0f;
	}

	void Update()
	{
		model = Model.getInstance();
		
		audio1.volume = model.volume;
		audio.volume = model.volume;
		speed = 0.05f + model.velocityCoof * model.gunVelocity;
		if (birdCollided || trooperCollided)
			speed = 0;
		// normalizedTime passes 1 when the hit animation completes one loop; the 0.01 margin
		// allows for frame steps.
		if ((birdCollided || trooperCollided) && _animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 - 0.01f)
		{
			Model.ammoInTheAir -= 1;
			Destroy(gameObject);
		}
		// Rotation z is in degrees and the constant converts it to radians, so z = 90 moves the
		// shell straight up by speed each frame.
		_speedVector = new Vector3((float)(speed * Mathf.Cos(transform.eulerAngles.z * 0.0174532925f)), (float)(speed * Mathf.Sin(transform.eulerAngles.z * 0.0174532925f)));
		
		Vector3 position = transform.position;
		position.x = (transform.position.x + _speedVector.x);
		transform.position = position;
		
		position = transform.position;
		position.y = (transform.position.y + _speedVector.y);
		transform.position = position;
		
		if (!renderer.isVisible)
		{
			Destroy(gameObject);
			Model.ammoInTheAir -= 1;
			model.currentKillsWithoutMiss = 0;
		}
	}

	/// <summary>
	/// A live bird or paratrooper touched by the shell dies; a shell above the paratrooper's centre
	/// hits the parachute. The shell stops there, and each further target it takes scores more.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{
		BirdScript bird = collision.gameObject.GetComponent(typeof(BirdScript)) as BirdScript;
		ParatrooperScript paratrooper = collision.gameObject.GetComponent(typeof(ParatrooperScript)) as ParatrooperScript;
		if (bird != null && bird.alive)
		{
			bird.changeState();
			birdCollided = true;
			model.killedBirdsTotal += 1;
		}
		else if (paratrooper != null && paratrooper.alive)
		{
			trooperCollided = true;
			if (transform.position.y > paratrooper.transform.position.y)
				paratrooper.changeParachuteState();
			else
				paratrooper.changeParatrooperState();
			model.killedParatroopersTotal += 1;
			_killedParatroopers += 1;
		}
		else
			return;

		// Counts the targets this one shell has taken, so the bonus grows: the first hit scores
		// 10, the second 20, the third 30.
		_killed += 1;
		_animator.speed = 1;
		audio1.clip = hitSound;
		audio1.Play();
		// Extra points for several targets with one round.
		model.score += 10 * _killed;
		model.currentKillsWithoutMiss += 1;
		model.fbMedal = true;
		if (model.currentKillsWithoutMiss >= 20)
			model.twKillsNoMiss = true;
		if (_killedParatroopers >= 3)
			model.threeParaInRound = true;
		calculateUpgradePoints();
	}

	void OnCollisionExit2D(Collision2D collision)
	{
		
	}

	private void calculateUpgradePoints(){
		// Points come in tiers: up to 2 per 50 of score, then up to 5 per 100, 5 per 150 and 5 per
		// 200, then one per 250 with no cap, each tier taking what the earlier ones left. For
		// example, score 800 gives 2 (100 used), 5 (500 used), 1 of the 200 left, 0 and 0, so 8
		// before the bought gun upgrades are subtracted.
		var coofMox50Score = model.score/50 > 2 ? 2 : ((int)Mathf.Floor(model.score/50));
		var coofMax100Score = (model.score-coofMox50Score*50)/100 > 5 ? 5 : ((int)Mathf.Floor((model.score-coofMox50Score*50)/100));
		var coofMax150Score = (model.score-coofMox50Score*50-coofMax100Score*100)/150 > 5 ? 5 : ((int)Mathf.Floor((model.score-coofMox50Score*50-coofMax100Score*100)/150));
		var coofMax200Score = (model.score-coofMox50Score*50-coofMax100Score*100-coofMax150Score*150)/200 > 5 ? 5 : ((int)Mathf.Floor((model.score-coofMox50Score*50-coofMax100Score*100-coofMax150Score*150)/200));
		var coofMax250Score = ((int)Mathf.Floor((model.score-coofMox50Score*50-coofMax100Score*100-coofMax150Score*150-coofMax200Score*200)/250));
		model.updatePoints = coofMox50Score + coofMax100Score + coofMax150Score + coofMax200Score + coofMax250Score
			- model.gunVelocity - model.gunFireRate - model.gunRotationSpeed - model.gunAmmo;
		// Clamps at zero when bought upgrades exceed earned points.
		model.updatePoints = model.updatePoints >= 0 ? model.updatePoints : 0;
	}
}
