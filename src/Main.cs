/*
 * Runs one level's bird spawning. Start fits two spawn points to the camera's view and resets the
 * shared Model's level points and time from the current level's settings. It then empties the
 * shared bird and paratrooper arrays and schedules createBird to repeat. Each createBird call
 * picks a type with launches left. launchBird then reuses a destroyed bird of that type from its
 * Model array, or instantiates a new one at the left or right edge.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]public class Main : MonoBehaviour
{
	
	public float birdsSpawnInterval = 2; 
	public Transform birdPrefab;
	public Transform proBird;
	public Transform bomber;
	public Model model;
	public GameObject gun;

	private Vector3 startPoint1 = new Vector3(-12, 3.6f, 0);
	private Vector3 startPoint2 = new Vector3(12, 3.1f, 0);
	private LevelVO levelVO;
	private int _launchedRegularBirds;
	private int _launchedProBirds;
	private int _launchedBombers;
	private GameObject groud;

	//Executes before very first Update
	public void Start () 
	{
		Camera camera = Camera.main;
		// For an orthographic camera the view is 2 × orthographicSize tall; with size 5 and aspect
		// 16/9 that gives 10 by about 17.78.
		float height = 2f * camera.orthographicSize;
		float width = height * camera.aspect;
       
        // Spawn points sit on the left and right edges, 1.5 and 2.5 below the top; with the sizes
        // above, (-8.89, 3.5) and (8.89, 2.5).
        startPoint1 = new Vector3(-width/2, height/2 - 1.5f, 0);
        startPoint2 = new Vector3(width/2, height/2 - 2.5f, 0);
		
		groud = GameObject.Find("ground");
		
		// The shared instance is fetched first, so the level's points start again at 0.
		model = Model.getInstance();
		model.currentLevelPoints = 0;
		
		levelVO = Model.levelsVOs[model.currentLvlIndex] as LevelVO;
		
		model.lvlTime = levelVO.levelTime;
		
		while (Model.leftBirds.length > 0) Model.leftBirds.Pop();
		while (Model.rightBirds.length > 0) Model.rightBirds.Pop();

		while (Model.destroyedBirds.length > 0) Model.destroyedBirds.Pop();
		while (Model.destroyedProBirds.length > 0) Model.destroyedProBirds.Pop();
		while (Model.destroyedBombers.length > 0) Model.destroyedBombers.Pop();
		
		while (Model.destroyedParatroopers.length > 0) Model.destroyedParatroopers.Pop();
		while (Model.destroyedProParatroopers.length > 0) Model.destroyedProParatroopers.Pop();
		
		// The interval is read once here, so the first call comes after one interval and later
		// changes to the field don't alter the rate.
		InvokeRepeating("createBird", birdsSpawnInterval, birdsSpawnInterval);	
	}

	//Executes every 'birdsSpawnInterval' seconds
	public void createBird()
	{			
		int type = Random.Range(0, 100) % 3;
				
		// Redraws until the type has launches left; once all three are spent, any draw stands,
		// launchBird returns without spawning, but the counter still rises.
		while (true)
		{
			type = Random.Range(0, 100) % 3;
			if ((type == 0 && levelVO.numberOfRegularBirds - _launchedRegularBirds > 0) || 
				(type == 1 && levelVO.numberOfProBirds - _launchedProBirds > 0) ||
				(type == 2 && levelVO.numberOfBombers - _launchedBombers > 0) ||
				(levelVO.numberOfRegularBirds - _launchedRegularBirds <= 0 && levelVO.numberOfProBirds - _launchedProBirds <= 0 && levelVO.numberOfBombers - _launchedBombers <= 0)) break;
		}
		
		switch (type)
		{
		case 0:
			launchBird(Model.destroyedBirds, birdPrefab, type);
			_launchedRegularBirds++;
			break;
		case 1:
			launchBird(Model.destroyedProBirds, proBird, type);
			_launchedProBirds++;
			break;
		case 2:
			launchBird(Model.destroyedBombers, bomber, type);
			_launchedBombers++;
			break;
		}
		
	}
	
	//The way you change the speed and the position of the bird each time it shows up on the field
	private void launchBird(Array arrayOfBirds, Transform prefab, int type)
	{
		if (type == 0) { if (levelVO.numberOfRegularBirds - _launchedRegularBirds <= 0) return; }
		else if (type == 1) { if (levelVO.numberOfProBirds - _launchedProBirds <= 0) return; }
		else if (type == 2) { if (levelVO.numberOfBombers - _launchedBombers <= 0) return; }
	
		if (arrayOfBirds.length == 0)
		{
			if (Random.Range(0, 100) % 2 == 0)
			{	
				Instantiate(prefab, startPoint1, Quaternion.identity);	
			}else {			
				Instantiate(prefab, startPoint2, Quaternion.Euler(0, 180, 0));					
			}	
		}else{
			// Pooled birds are reset, then placed; right-edge spawns also get a non-positive speed
			// and a 180° turn about Y.
			BirdScript popedBird = arrayOfBirds.Pop() as BirdScript;
			popedBird.reset();
			if (Random.Range(0, 100) % 2 == 0)
			{
				popedBird.transform.position = startPoint1;
				popedBird.transform.rotation = Quaternion.Euler(0, 0, 0);
			}else{			
				if (popedBird.speed >= 0) popedBird.speed = popedBird.speed * -1;
				popedBird.transform.position = startPoint2;
				popedBird.transform.rotation = Quaternion.Euler(0, 180, 0);
			}
		
		}		

	}
	
}
