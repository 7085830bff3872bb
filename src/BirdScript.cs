/*
 * Flies one enemy bird sideways, drops paratroopers at random intervals while it is alive and on
 * screen, and makes it fall after it is shot. A bird past the right edge or below the play area
 * adds itself once to the Model list for its type; reset() returns it to a living state. With
 * dropping disabled it only flies and is listed in Model.menuBirds instead.
 */
using UnityEngine;
using System;

[Serializable]
public class BirdScript : AbstractGameObject
{
	
	public bool dropParatroopersEnabled = true;
	
	public double fallingSpeed = 0.2f;
	
	public Transform paratroopersPrefab;
	
	public float minDelay = 0.5f;
	
	public float maxDelay = 1;
	
	public bool alive = true;
	
	public int type = 0;//по умолчанию обычный тип 0, тип 1 - продвинутый тип 2 - бомбардировщик

	/// <summary>
	/// Paratroopers still to drop: 1 for types 0 and 1, and 3 for type 2.
	/// </summary>
	private int _paratroopersNum;
	private Model _model;
	private double _startTime;
	private double _currentDelay;
	private double _interval;
	private int _state = 0; //0 - живая 1 - мертвая
	private Animator _animator;

	void Start()
	{
		_interval = UnityEngine.Random.Range(minDelay, maxDelay);
		_startTime = Time.time;
		// The animator is taken from the root object, not from this one.
		_animator = transform.root.GetComponent(typeof(Animator)) as Animator;
		switch(type){
		case 0:
			_paratroopersNum = 1;
			break;
		case 1:
			_paratroopersNum = 1;
			break;
		case 2:
			_paratroopersNum = 3;
			break;
		}
	}

	void Update()
	{
		// Quaternion y is 1 when the bird is turned 180° about Y, so the product is 180 when it is
		// turned and 0 when it is not. The sign of speed is forced to match, so the same move code
		// flies either way.
		if ( transform.rotation.y*180 == 180 && speed > 0)
			speed*=-1;
		else if ( transform.rotation.y*180 == 0 && speed < 0)
			speed*=-1;

		if (_state == 0)
		{
			Vector3 position = transform.position;
			position.x = transform.position.x + speed;
			transform.position = position;
			if(!dropParatroopersEnabled){
				if (Application.platform == RuntimePlatform.Android ||
				    Application.platform == RuntimePlatform.IPhonePlayer ||
				    Application.platform == RuntimePlatform.WP8Player) {
					// A menu bird is listed once it is out of range: 20 world units on mobile
					// players and twice the screen width elsewhere.
					if ((transform.position.x >= 20 || transform.position.x <= -20)
					    && indexOf((Model.menuBirds as UnityScript.Lang.Array),this) == -1) {
						(Model.menuBirds as UnityScript.Lang.Array).Push(this);
					}
				}else{
					if ((transform.position.x >= Screen.width * 2 || transform.position.x <= -Screen.width * 2)
					    && indexOf((Model.menuBirds as UnityScript.Lang.Array),this) == -1) {
						(Model.menuBirds as UnityScript.Lang.Array).Push(this);
					}
				}
			}else{ 
				checkTimeAndLaunchBird();
				// A living bird is retired only past x = 20; the three indexOf checks keep it from
				// being listed twice while it stays out there.
				if (transform.position.x >= 20
				    && indexOf((Model.destroyedBirds as UnityScript.Lang.Array), this) == -1
				    && indexOf((Model.destroyedProBirds as UnityScript.Lang.Array), this) == -1
				    && indexOf((Model.destroyedBombers as UnityScript.Lang.Array), this) == -1){
					switch(type){
					case 0:
						(Model.destroyedBirds as UnityScript.Lang.Array).Push(this);
						break;
					case 1:
						(Model.destroyedProBirds as UnityScript.Lang.Array).Push(this);
						break;
					case 2:
						(Model.destroyedBombers as UnityScript.Lang.Array).Push(this);
						break;
					}
				}
			}
		}else{
			// A dead bird keeps its sideways motion and sinks by fallingSpeed each frame until it
			// passes y = -7.5.
			Vector3 position = transform.position;
			position.x = transform.position.x + speed;
			transform.position = position;
			position = transform.position;
			position.y = (float)(transform.position.y - fallingSpeed);
			transform.position = position;
			if (transform.position.y <= -7.5f
			    && indexOf((Model.destroyedBirds as UnityScript.Lang.Array), this) == -1
			    && indexOf((Model.destroyedProBirds as UnityScript.Lang.Array), this) == -1
			    && indexOf((Model.destroyedBombers as UnityScript.Lang.Array), this) == -1){
				switch(type){
				case 0:
					(Model.destroyedBirds as UnityScript.Lang.Array).Push(this);
					break;
				case 1:
					(Model.destroyedProBirds as UnityScript.Lang.Array).Push(this);
					break;
				case 2:
					(Model.destroyedBombers as UnityScript.Lang.Array).Push(this);
					break;
				}
			}
		}
	}

	public override int state
	{
		get
		{
			return _state;
		}
	}

	public override void reset()
	{
		_state = 0;
		alive = true;
		_startTime = Time.time;
		if (_animator != null)
			_animator.CrossFade("BirdAlive", 0.0f);
		switch(type){
		case 0:
			_paratroopersNum = 1;
			break;
		case 1:
			_paratroopersNum = 1;
			break;
		case 2:
			_paratroopersNum = 3;
			break;
		}
	}

	private void checkTimeAndLaunchBird()
	{
		// Compares the time since the last drop, taken modulo 60, against a random interval. For
		// example, an interval of 0.7 drops one paratrooper 0.7 s after the start or the last drop
		// and then draws a new interval; once _paratroopersNum reaches 0, no more are dropped.
		_currentDelay = (Time.time - _startTime) % 60;
		if (_currentDelay >= _interval && _paratroopersNum > 0)
		{
			_paratroopersNum--;
			launchParatrooper();
			_interval = UnityEngine.Random.Range(minDelay, maxDelay);
			_startTime = Time.time;
		}
	}
	
	private int indexOf(UnityScript.Lang.Array array, object item)
	{
		// A linear scan with the Boo runtime equality; -1 means absent, which callers use as a
		// not-yet-listed test.
		for (int i = 0; i < array.length; i++){
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(array[i], item)) {
				return i;
			}
		}
		return -1;
	}

	public override void changeState()
	{
		// The first call after reset() marks the bird dead and switches straight to BirdDead.
		_state++;
		if (_state == 1){
			_animator.CrossFade("BirdDead", 0.0f);
			alive = false;
		}
		if (_state == 0){
			alive = true;
			_animator.CrossFade("BirdAlive", 0.0f);
		}
	}

	private void launchParatrooper()
	{
		Camera paratroopersRectCamera = null;
		for (int i = 0; i < Camera.allCameras.Length; i++)
			if (Camera.allCameras[i].name == "ParatroopersSpawnRectCamera")
				paratroopersRectCamera = Camera.allCameras[i];
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(paratroopersRectCamera);
		// Drops only if the bird is alive, dropping is enabled, it is on screen and its collider
		// bounds meet the frustum of the named spawn camera. Otherwise nothing is dropped, though
		// checkTimeAndLaunchBird has already counted one.
		if (_state == 0 && dropParatroopersEnabled && renderer.isVisible && GeometryUtility.TestPlanesAABB(planes, collider2D.bounds))
		{
			ParatrooperScript paratrooper = null;
			// Types 0 and 2 reuse from Model.destroyedParatroopers and type 1 from
			// destroyedProParatroopers; an empty list instantiates a new prefab at the bird's
			// position with z 0.
			if (type == 0 || type == 2){
				if ((Model.destroyedParatroopers as UnityScript.Lang.Array).length == 0) {
					Instantiate(paratroopersPrefab, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
				} else {
					paratrooper = ((Model.destroyedParatroopers as UnityScript.Lang.Array).Pop() as ParatrooperScript);
					paratrooper.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
					paratrooper.setDefaultStatet();
				}
			}else{
				if ((Model.destroyedProParatroopers as UnityScript.Lang.Array).length == 0) {
					Instantiate(paratroopersPrefab, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
				} else {
					paratrooper = ((Model.destroyedProParatroopers as UnityScript.Lang.Array).Pop() as ParatrooperScript);
					paratrooper.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
					paratrooper.setDefaultStatet();
				}
			}
		}
	}
}
