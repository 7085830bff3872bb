/*
 * Drives one paratrooper from fall to attack. It falls until it has touched the ground object and
 * is below -3.7. A living trooper then walks toward the object named Gun and joins
 * Model.rightBirds or Model.leftBirds by side, while a dead one plays its fall once. Type 0
 * troopers plant in a row beside the gun and all rush from the fourth arrival on, while type 1
 * switches straight to rush mode. setDefaultStatet restores the state saved by Start so the object
 * can be reused from the destroyed arrays.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]public class ParatrooperScript : MonoBehaviour 
{
	public int type;
	public double speed = 0.1f;	
	public double fallingSpeed = 0.2f;
	public new string name = "name";			
	public bool alive = true;
	public bool came;
	
	/// <summary>
	/// Copies of the Inspector speeds taken in Start, so setDefaultStatet can restore them after
	/// landing sets them to 0 or ±0.1.
	/// </summary>
	private double _speed;
	private double _fallingSpeed;
	private Animator _animator;
	private int _state; 
	private int _paratrooperState;
	private int _parachuteState;
	private bool _wariorMode;
	private GameObject boomAnim;
	private int _positionIndex = -1;
	private GameObject gun;
	private bool _plantingMode;
	private bool _rush;
	
	private bool crashed;
	private bool collided;
	private GameObject collidingObject;
	
	//Executes before very first Update
	public void Start()
	{		
		_speed = speed;
		_fallingSpeed = fallingSpeed;
		_animator = transform.root.GetComponent(typeof(Animator)) as Animator;
		
		setDefaultStatet();
	}
	
	//Executes each frame
	public void Update()
	{
		audio.volume = Model.getInstance().volume;
		if (!_wariorMode)moveY();
		else moveX();
		// collided is set only by a ground collision before warrior mode, so landing needs both
		// that contact and a position below -3.7.
		if (!_wariorMode && collided && transform.position.y < -3.7f)
			{
				gun = GameObject.Find("Gun");
				if (alive)
				{
					_wariorMode = true;
					fallingSpeed = 0;
					speed = 0;
					
					// A gun to the right gives speed 0.1, the right-landing animation and a place
					// in rightBirds; indexOf keeps the trooper from being added twice.
					if (gun.transform.position.x - transform.position.x > 0)
					{
						speed = 0.1f;
						_animator.CrossFade("landingRight", 0);
						if (indexOf(Model.rightBirds as Array, this) == -1) (Model.rightBirds as Array).Push(this);
					}else{						
						speed = -0.1f;
						_animator.CrossFade("landingLeft", 0);
						if (indexOf(Model.leftBirds as Array, this) == -1) (Model.leftBirds as Array).Push(this);
					}
				}else {
					if (!crashed)
					{
						audio.Play(0);
						_animator.CrossFade("fell", 0);
						crashed = true;						
					}
				}
			}	
	}

	//Changing paratrooper position on Y axis 
	private void moveY()
	{
		Vector3 position = transform.position;
		// The trooper falls by speed per frame while its state is at most 1 and the parachute is
		// whole; a shot parachute switches to fallingSpeed, 0.2 instead of 0.1 by default.
		if (_paratrooperState <= 1 && _parachuteState == 0)
		{
			position.y = (float)(transform.position.y - speed);		
		}else {
			position.y = (float)(transform.position.y - fallingSpeed);
		}
		transform.position = position;

		//Adding it to array of paratroppers that reached the ground
		if (type == 0) { if (transform.position.y <= (-7.5f) && indexOf(Model.destroyedParatroopers as Array, this) == -1) (Model.destroyedParatroopers as Array).Push(this); }
		else { if (transform.position.y <= (-7.5f) && indexOf(Model.destroyedProParatroopers as Array, this) == -1) (Model.destroyedProParatroopers as Array).Push(this); }
	}
	
	//Starting 'rush' mode: the paratrooper will plant a gun and attack you
	public void rush()
	{
		// The _rush flag makes the gun call and planting animation happen once, so the loops that
		// call rush for every arrived trooper can repeat without replaying them.
		if (!_rush)
		{
			
			_rush = true;
			(gun.GetComponent(typeof(GunMovement)) as GunMovement).destroyed();
			if (gun.transform.position.x - transform.position.x > 0) _animator.CrossFade("PlantingRight", 0);
			else _animator.CrossFade("PlantingLeft", 0);
		}
	}
	
	//Changing paratrooper position on X axis 
	private void moveX()
	{
		gun = GameObject.Find("Gun");
		Vector3 position;
		
		if (!_rush && !came)
		{
			if (_animator.GetCurrentAnimatorStateInfo(0).IsName("GoingLeft") || _animator.GetCurrentAnimatorStateInfo(0).IsName("GoingRight"))
			{
				//You move to the gun		
				if (Mathf.Abs(gun.transform.position.x - transform.position.x) >= 2.5f)
				{
					position = transform.position;
					position.x = (float)(transform.position.x + speed/4);
					position.y = gun.transform.position.y - 0.1f;
					transform.position = position;
				}else{				
					int numberOfBirds;
					if (type == 1) { _rush = true; came = true; }
					
					//Plantgin mode
					if (type == 0) 
					{ 
						came = true;
						if (!_plantingMode)
						{
							position = transform.position;
							position.y = -4.4f;
							transform.position = position;
							_plantingMode = true;		
							numberOfBirds = 0;
							if (gun.transform.position.x - transform.position.x > 0)
									{
										speed = 0.1f;
										_animator.CrossFade("preparePlantRight", 0);						
										if (indexOf(Model.rightBirds as Array, this) > -1)
										{
											// Counts the arrived troopers on this side, this one
											// included since came is already true, and takes count
											// − 1 as its slot; with a renderer 1 wide the slots
											// sit 2.5, 3.0, 3.5 and 4.0 from the gun.
											for (int i = 0; i < (Model.rightBirds as Array).length; i++) 
											if ((Model.rightBirds[i] as ParatrooperScript).came)numberOfBirds++;
											if (_positionIndex == -1) _positionIndex = numberOfBirds - 1;
											position = transform.position;
											position.x = gun.transform.position.x - 2.5f - transform.renderer.bounds.size.x/2 * _positionIndex;
											transform.position = position;
											// From the fourth arrival on, every arrived trooper on
											// this side is sent to rush.
											if (numberOfBirds >= 4)
											for (int i = 0; i < (Model.rightBirds as Array).length; i++) 
											if ((Model.rightBirds[i] as ParatrooperScript).came)(Model.rightBirds[i] as ParatrooperScript).rush();
										}
									}else{										
										speed = -0.1f;
										_animator.CrossFade("preparePlantLeft",0);						
										if (indexOf(Model.leftBirds as Array, this) > -1)
										{
											for (int j = 0; j < (Model.leftBirds as Array).length; j++) 
											if ((Model.leftBirds[j] as ParatrooperScript).came)numberOfBirds++;
											if (_positionIndex == -1) _positionIndex = numberOfBirds - 1;
											position = transform.position;
											position.x = gun.transform.position.x + 2.5f + transform.renderer.bounds.size.x/2 * _positionIndex;
											transform.position = position;
											if (numberOfBirds >= 4)
											for (int j = 0; j < (Model.leftBirds as Array).length; j++) 
											if ((Model.leftBirds[j] as ParatrooperScript).came)(Model.leftBirds[j] as ParatrooperScript).rush();
										}
									}
						}
					}else(gun.GetComponent(typeof(GunMovement)) as GunMovement).destroyed();
				}
				
				return;				
			}
		}
		
		// In rush mode the trooper moves a third of speed per frame toward the gun and, once
		// within 0.1, drops 5 units; GunMovement.destroyed is called on every such frame.
		if (_rush)
		{
			if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("GoingLeft"))
			{
				if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("GoingRight")) return;
			}
			(gun.GetComponent(typeof(GunMovement)) as GunMovement).destroyed();

			if (Mathf.Abs(gun.transform.position.x - transform.position.x) >= 0.1f)
			{
				position = transform.position;
				position.x = (float)(transform.position.x + speed/3);
				position.y = gun.transform.position.y - 0.1f;
				transform.position = position;
			}else{	
				position = transform.position;
				position.y = transform.position.y - 5;
				transform.position = position;
			}
		}		
	}
	
	//Getting paratrooper state
	public int state
	{
		get { return _state; }
	}
	
	//Change parachute state
	public void changeParachuteState()
	{
		_parachuteState++;
		if (_parachuteState == 1) {_animator.CrossFade("ParachuteDestroyed", 0); alive = false;}
	}
	
	//Change paratrooper state
	public void changeParatrooperState()
	{
		_paratrooperState++;
		// The first hit plays the sound and the dead-with-parachute animation, the second the one
		// without; later hits only raise the counter.
		if (_paratrooperState == 1) {audio.Play(); _animator.CrossFade("DeadWithParachute", 0); alive = false;}
		if (_paratrooperState == 2) {_animator.CrossFade("DeadWithoutParachute", 0); alive = false;}
	}
	
	public void changeState(){}
	
	//Default paratrooper state
	public void setDefaultStatet()
	{
		alive = true;
		collided = false;
		crashed = false;
		_wariorMode = false;
		_rush = false;
		speed = _speed;
		fallingSpeed = _fallingSpeed;
		_state = 0; 
		_parachuteState = 0;
		_paratrooperState = 0;
		_animator.CrossFade("ParatrooperAppears", 0);
		if (indexOf(Model.rightBirds as Array, this) > -1) (Model.rightBirds as Array).RemoveAt(indexOf(Model.rightBirds as Array, this));
		if (indexOf(Model.leftBirds as Array, this) > -1) (Model.leftBirds as Array).RemoveAt(indexOf(Model.leftBirds as Array, this));			
		came = false;
		_plantingMode = false;
		_positionIndex = -1;
	}
	
	//Retuning an index of an item
	private int indexOf(Array array, object item)
	{
		for (int i = 0; i < array.length; i++) if (object.Equals(array[i], item)) return i;
		return -1;
	}
	
	//Checking collision between paratrooper and the ground
	public void OnCollisionEnter2D(Collision2D collision) 
	{
		// Ground contact counts only before warrior mode; other objects are recorded but leave
		// collided unchanged.
		if (!_wariorMode)
		{
			collidingObject = collision.gameObject;
			if (collidingObject.name == "ground") collided = true;
		}	
	}
}
