/// <summary>
/// every non static Model class member is Xml serialazble
/// </summary>


using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds all game state as one shared object reached through getInstance. It is stored in two ways:
/// as an XML file through Save and Load, and as PlayerPrefs keys through SaveWeb and LoadWeb.
/// XmlSerializer writes public instance fields, as attributes where marked and as child elements
/// otherwise (progress, currentLevelPoints, pointsPerLvl, lvlTime, lvlStartTime,
/// currentKillsWithoutMiss); static fields are never written.
/// </summary>
[Serializable]
[XmlRoot]
public class Model
{
		
	/// <summary>
	/// Created lazily by getInstance and replaced outright by Load, so a reference taken before
	/// Load still points to the old object.
	/// </summary>
	[NonSerialized]
	private static Model _instance;
	
	// constants
	[NonSerialized]
	public static float originScreenWidth = 640, originScreenHeight = 480;
	
	/// <summary>
	/// Written as a ProgresVOs element with one ProgressVO child per entry, in list order.
	/// </summary>
	[XmlArray("ProgresVOs"), XmlArrayItem("ProgressVO")]
	public List<ProgressVO> progress;
	
	#region score
	
	[XmlAttribute]
	public int currentLvlIndex; // indicates current level to get what to display in game
	[XmlAttribute]
	public int score; // global score, not Level one
	
	// total ammount of points to win current level
	public float  currentLevelPoints;
	// point per level
	public float pointsPerLvl = 10;
	
	// to avoid instant level win upon achieving desired score
	[XmlAttribute]
	public float updatePoints;
	
	public float lvlTime;

	public float lvlStartTime;
	
	#endregion
		
	#region sound
		
	/// <summary>
	/// Static, so it outlives scene loads; AudioManager reads it in Start and writes it every
	/// Update to carry the music position between scenes.
	/// </summary>
	[NonSerialized]
	public static float soundTime;
	
	/// <summary>
	/// Applied each frame by AudioManager, volume to effects and volumeMusic to music.
	/// </summary>
	[XmlAttribute]
	public float volume = 1;
	[XmlAttribute]
	public float volumeMusic = 1;
	#endregion	
	
	#region gun upgrade
	// coof is multiplier on one point (need to increment default by coof)
	[XmlAttribute]
	public float ammoCoof = 1;
	[XmlAttribute]
	public float fireRateCoof = 0.02f;
	[XmlAttribute]
	public float rotationSpeedCoof = 0.002f;
	[XmlAttribute]
	public float velocityCoof = 0.005f;
	
	// default is start param of every upgrade
	[XmlAttribute]
	public float ammoDefault = 1;
	[XmlAttribute]
	public float fireRateDefault = 0.4f;
	[XmlAttribute]
	public float rotationSpeedDefault = 0.006f;
	[XmlAttribute]
	public float velocityDefault = 0.05f;
	
	#endregion
	
	[XmlAttribute]
	public int maxCompletedLvlIndex;
	/// <summary>
	/// The four gun values are floats here but become ints in ProgressVO and PlayerPrefs, e.g. 2.7
	/// is stored as 2.
	/// </summary>
	[XmlAttribute]
	public float gunRotationSpeed;
	[XmlAttribute]
	public float gunFireRate;
	[XmlAttribute]
	public float gunVelocity;
	[XmlAttribute]
	public float gunAmmo;
	[XmlAttribute]
	public bool vibration = true;
	// not level restricted storage
    #region storage
	[XmlAttribute]
	public int killedBirdsTotal;
	[XmlAttribute]
	public int killedParatroopersTotal;
	[XmlAttribute]
	public int killedParatroopersWithouChuteTotal;
	[XmlAttribute]
	public int killedParatroopersBeforeHatchTotal;
		
	// current value
	public int currentKillsWithoutMiss;
	#endregion
	
	
	#region recievedMedals
	[XmlAttribute]
	public bool fbMedal;
	[XmlAttribute]
	public bool thParatroopers;
	[XmlAttribute]
	public bool ohBirds;
	[XmlAttribute]
	public bool twKillsNoMiss;
	[XmlAttribute]
	public bool fiveParaBeforaHatch;
	[XmlAttribute]
	public bool tenParaWithoutParachute;
	[XmlAttribute]
	public bool gunToTheMax;
	[XmlAttribute]
	public bool threeParaInRound;
	[XmlAttribute]
	public bool fourParaWhoAboutToLand;
	[XmlAttribute]
	public bool completeGame;
	
	#endregion
	
	#region collections

	/// <summary>
	/// These static collections are shared for the life of the process and are kept by neither Save
	/// nor SaveWeb.
	/// </summary>
	[NonSerialized]
	public static string gameMessage = string.Empty;
	[NonSerialized]
	public static UnityScript.Lang.Array destroyedParatroopers = new UnityScript.Lang.Array();
	[NonSerialized]
	public static UnityScript.Lang.Array destroyedProParatroopers = new UnityScript.Lang.Array();
	[NonSerialized]
	public static UnityScript.Lang.Array destroyedBirds = new UnityScript.Lang.Array();
	[NonSerialized]
	public static UnityScript.Lang.Array destroyedProBirds = new UnityScript.Lang.Array();
	[NonSerialized]
	public static UnityScript.Lang.Array destroyedBombers = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static UnityScript.Lang.Array menuBirds = new UnityScript.Lang.Array();
	[NonSerialized]
	public static UnityScript.Lang.Array menuClouds = new UnityScript.Lang.Array();
	[NonSerialized]
	public static UnityScript.Lang.Array leftBirds = new UnityScript.Lang.Array();
	[NonSerialized]
	public static UnityScript.Lang.Array rightBirds = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static string medalDescriptionString;
	#endregion
	


	[NonSerialized]
	public static float ammoInTheAir;
	
	
	//Коллекция всех параметров для всех уроней
	[NonSerialized]
	public static UnityScript.Lang.Array levelsVOs = new UnityScript.Lang.Array(
		new LevelVO(25,10, 0, 0, 1.4f),
		new LevelVO(25,13,0, 0, 1.4f),
		new LevelVO(30,16,0, 0, 1.6f),
		new LevelVO(35,19,0, 0, 1.8f),
		new LevelVO(40,22,0, 0, 1.8f),
		new LevelVO(45,25,0, 0, 1.8f),
		new LevelVO(50,28,0, 0, 1.8f),
		new LevelVO(55,31,0, 0, 1.8f),
		new LevelVO(60,34,3, 0, 1.8f),
		new LevelVO(65,37,4, 0, 1.8f),
		new LevelVO(70,40,4, 0, 1.8f),
		new LevelVO(75,43,4, 0, 1.8f),
		new LevelVO(80,46,5, 0, 1.8f),
		new LevelVO(85,49,6, 0, 1.8f),
		new LevelVO(90,52,5, 0, 1.8f),
		new LevelVO(95,55,5, 3, 1.8f),
		new LevelVO(100,58,10, 4, 1.8f),
		new LevelVO(105,61,12, 7, 1.8f),
		new LevelVO(110,64,14, 10, 1.8f),
		new LevelVO(115,67,16, 13, 1.8f),
		new LevelVO(120,70,18, 16, 1.8f)
	);
	
    /// <summary>
    /// Leaves progress empty; only reset fills it with its per-level entries.
    /// </summary>
    public Model()
    {
	  	progress = new List<ProgressVO>();
    }
	
	//get instance of singleton
	public static Model getInstance()
	{
		// Later calls return the same object until Load replaces it.
		if(_instance == null) _instance = new Model();
		return _instance;
	}
	
	//reset current and global score
	public virtual void reset()
	{
			// XmlAttributes
			completeGame = false;	// current medal is lost :(
			fourParaWhoAboutToLand = false;
			threeParaInRound = false;
			gunToTheMax = false;
			tenParaWithoutParachute = false;
			fiveParaBeforaHatch = false;
			twKillsNoMiss = false;
			ohBirds = false;	// current medal is lost
			thParatroopers = false;
			fbMedal = false;
			// Volumes, vibration, the upgrade coefficients and defaults, the level timing fields
			// and currentKillsWithoutMiss are left as they are.
			maxCompletedLvlIndex = 0;
			currentLvlIndex=0;
			killedBirdsTotal = 0;
			killedParatroopersBeforeHatchTotal = 0;
			killedParatroopersTotal = 0;
			killedParatroopersWithouChuteTotal = 0;
			gunFireRate = 0;
			gunRotationSpeed = 0;
			gunVelocity = 0;
			gunAmmo = 0;
			updatePoints = 0;
			score=0;
			// A new list of 22 zeroed entries; LoadWeb and SaveWeb loop over exactly this count.
			progress = new List<ProgressVO>(new ProgressVO[]{
				new ProgressVO(),new ProgressVO (),new ProgressVO (),new ProgressVO (),
				new ProgressVO (),new ProgressVO (),new ProgressVO (),new ProgressVO (),
				new ProgressVO (),new ProgressVO (),new ProgressVO (),new ProgressVO (),
				new ProgressVO (),new ProgressVO (),new ProgressVO (),new ProgressVO (),
				new ProgressVO (),new ProgressVO (),new ProgressVO (),new ProgressVO (),
				new ProgressVO (),new ProgressVO ()  
				});
          
	}
		
	
	public virtual void Save(string path)  {
     		var serializer = new XmlSerializer(typeof(Model));
     		// FileMode.Create truncates an existing file, so the file holds only this write.
     		Stream stream = new FileStream(path, FileMode.Create);
     		serializer.Serialize(stream, _instance);
			stream.Close();
       }
	
	public static Model Load(string path)
	{
		var serializer = new XmlSerializer (typeof(Model));
		// FileMode.Open throws if the file is missing; this happens before the try, so there is no
		// stream to close.
		Stream stream = new FileStream (path,FileMode.Open);
		try {
			XmlReaderSettings settings = new XmlReaderSettings();
			// With no resolver, external DTD or entity references in the file are not fetched.
			settings.XmlResolver = null;
			XmlReader reader = XmlReader.Create(stream, settings);
			// this is because this is a static function
			_instance = serializer.Deserialize (reader) as Model;
		} finally {
			// Closed even when a corrupt file makes Deserialize throw, so the file is not left open.
			stream.Close ();
		}
		// Callers reach the loaded model through getInstance, not through this return value.
		return null;
	}
	
	/// <summary>
	/// Copies the singleton's score and upgrade values into a per-level snapshot; _instance must
	/// already exist. The float fields are cut toward zero by the casts, e.g. gunVelocity 3.9
	/// becomes 3.
	/// </summary>
	public static void writeLevelData(ProgressVO levelModel)
	{
		// write data
		levelModel.score        = _instance.score;
		levelModel.updatePoints = (int)_instance.updatePoints;
		levelModel.gunFireRate = (int)_instance.gunFireRate;
		levelModel.gunRotationSpeed = (int)_instance.gunRotationSpeed;
		levelModel.gunVelocity = (int)_instance.gunVelocity;
		levelModel.gunAmmo = (int)_instance.gunAmmo;
	}
	
	// copy data from levelModel to _instance
	public static void readLevelData(ProgressVO levelModel)
	{
		// write data
		_instance.score = levelModel.score;
		_instance.updatePoints = levelModel.updatePoints;
		_instance.gunFireRate = levelModel.gunFireRate;
		_instance.gunRotationSpeed = levelModel.gunRotationSpeed;
		_instance.gunVelocity = levelModel.gunVelocity;
		_instance.gunAmmo = levelModel.gunAmmo;
	}
	
	/// <summary>
	/// Calls reset first so that progress holds 22 entries and anything not loaded starts from
	/// zero.
	/// </summary>
	public virtual void LoadWeb()
	{
		
		
		// reset to defaults - in case something is missing in configs
		reset();
		// XmlAttributes; a missing or unreadable key reads as false
		bool.TryParse( PlayerPrefs.GetString("completeGame"), out _instance.completeGame );
		bool.TryParse( PlayerPrefs.GetString("fourParaWhoAboutToLand"), out _instance.fourParaWhoAboutToLand );
		bool.TryParse( PlayerPrefs.GetString("threeParaInRound"), out _instance.threeParaInRound );
		bool.TryParse( PlayerPrefs.GetString("gunToTheMax"), out _instance.gunToTheMax );
		bool.TryParse( PlayerPrefs.GetString("tenParaWithoutParachute"), out _instance.tenParaWithoutParachute );
		bool.TryParse( PlayerPrefs.GetString("fiveParaBeforaHatch"), out _instance.fiveParaBeforaHatch );
		bool.TryParse( PlayerPrefs.GetString("twKillsNoMiss"), out _instance.twKillsNoMiss );
		bool.TryParse( PlayerPrefs.GetString("ohBirds"), out _instance.ohBirds );
		bool.TryParse( PlayerPrefs.GetString("thParatroopers"), out _instance.thParatroopers );
		bool.TryParse( PlayerPrefs.GetString("fbMedal"), out _instance.fbMedal );
		
		// max level to be able to jump
		_instance.maxCompletedLvlIndex= PlayerPrefs.GetInt("maxCompletedLvlIndex");
		
		_instance.currentLvlIndex= PlayerPrefs.GetInt("currentLvlIndex");
		
		// basic statistics
		_instance.killedBirdsTotal = PlayerPrefs.GetInt("killedBirdsTotal");
		_instance.killedParatroopersBeforeHatchTotal = PlayerPrefs.GetInt("killedParatroopersBeforeHatchTotal");
		_instance.killedParatroopersTotal = PlayerPrefs.GetInt("killedParatroopersTotal");
		_instance.killedParatroopersWithouChuteTotal = PlayerPrefs.GetInt("killedParatroopersWithouChuteTotal");
		// A missing volume key reads as the default 1, so a fresh install is not muted.
		_instance.volume = PlayerPrefs.GetFloat("volume", 1);
		_instance.volumeMusic = PlayerPrefs.GetFloat("volumeMusic", 1);
		
		// upgrade options
		_instance.gunFireRate = PlayerPrefs.GetInt("gunFireRate");
		_instance.gunRotationSpeed = PlayerPrefs.GetInt("gunRotationSpeed");
		_instance.gunVelocity = PlayerPrefs.GetInt("gunVelocity");
		_instance.gunAmmo = PlayerPrefs.GetInt("gunAmmo");
		
		// score sutff
		_instance.updatePoints = PlayerPrefs.GetInt("updatePoints");
		_instance.score = PlayerPrefs.GetInt("score");
		
		// Keys are built per index, e.g. entry 3 reads Level_3_score, Level_3_gunAmmo and so on.
		for(int i = 0; i < _instance.progress.Count; i++)
		{
			ProgressVO levelModel = _instance.progress[i] as ProgressVO;
			levelModel.score = PlayerPrefs.GetInt( "Level_"+i.ToString()+"_"+"score");
			levelModel.updatePoints = PlayerPrefs.GetInt( "Level_"+i.ToString()+"_"+"updatePoints");
			levelModel.gunFireRate = PlayerPrefs.GetInt( "Level_"+i.ToString()+"_"+"gunFireRate");
			levelModel.gunRotationSpeed = PlayerPrefs.GetInt( "Level_"+i.ToString()+"_"+"gunRotationSpeed");
			levelModel.gunVelocity = PlayerPrefs.GetInt( "Level_"+i.ToString()+"_"+"gunVelocity");
			levelModel.gunAmmo = PlayerPrefs.GetInt( "Level_"+i.ToString()+"_"+"gunAmmo");

		}
	}
	
	/// <summary>
	/// Mirrors LoadWeb key for key; the bools are written with ToString as True or False, which
	/// bool.TryParse in LoadWeb reads back.
	/// </summary>
	public virtual void SaveWeb()
	{
		// XmlAttributes
		PlayerPrefs.SetString("completeGame", _instance.completeGame.ToString() ); 
		PlayerPrefs.SetString("fourParaWhoAboutToLand", _instance.fourParaWhoAboutToLand.ToString() ); 
		PlayerPrefs.SetString("threeParaInRound", _instance.threeParaInRound.ToString() );
		PlayerPrefs.SetString("tenParaWithoutParachute", _instance.tenParaWithoutParachute.ToString() );
		PlayerPrefs.SetString("fiveParaBeforaHatch", _instance.fiveParaBeforaHatch.ToString() );
		PlayerPrefs.SetString("gunToTheMax", _instance.gunToTheMax.ToString() );
		PlayerPrefs.SetString("twKillsNoMiss", _instance.twKillsNoMiss.ToString() );
		PlayerPrefs.SetString("ohBirds", _instance.ohBirds.ToString() );
		PlayerPrefs.SetString("thParatroopers", _instance.thParatroopers.ToString() );
		PlayerPrefs.SetString("fbMedal", _instance.fbMedal.ToString() );
		PlayerPrefs.SetFloat("volume", _instance.volume);
		PlayerPrefs.SetFloat("volumeMusic", _instance.volumeMusic);
		
		// max level to be able to jump
		PlayerPrefs.SetInt("maxCompletedLvlIndex",_instance.maxCompletedLvlIndex);
		
		// level to start next round with
		PlayerPrefs.SetInt("currentLvlIndex",_instance.currentLvlIndex);
		
		// basic statistics
		PlayerPrefs.SetInt("killedBirdsTotal", _instance.killedBirdsTotal);
		PlayerPrefs.SetInt("killedParatroopersBeforeHatchTotal", _instance.killedParatroopersBeforeHatchTotal);
		PlayerPrefs.SetInt("killedParatroopersTotal", _instance.killedParatroopersTotal);
		PlayerPrefs.SetInt("killedParatroopersWithouChuteTotal", _instance.killedParatroopersWithouChuteTotal);

		
		// upgrade options
		PlayerPrefs.SetInt("gunFireRate", (int)_instance.gunFireRate);
		PlayerPrefs.SetInt("gunRotationSpeed", (int)_instance.gunRotationSpeed);
		PlayerPrefs.SetInt("gunVelocity", (int)_instance.gunVelocity);
		PlayerPrefs.SetInt("gunAmmo", (int)_instance.gunAmmo);
		
		// score sutff
		PlayerPrefs.SetInt("updatePoints", (int)_instance.updatePoints);
		PlayerPrefs.SetInt("score", (int)_instance.score);

		// Writes six keys per progress entry, so 22 entries give 132 keys.
		for(int i = 0; i < _instance.progress.Count; i++)
		{
			ProgressVO levelModel = _instance.progress[i] as ProgressVO;
			PlayerPrefs.SetInt("Level_"+i.ToString()+"_"+"score", levelModel.score);
			PlayerPrefs.SetInt("Level_"+i.ToString()+"_"+"updatePoints", levelModel.updatePoints);
			PlayerPrefs.SetInt("Level_"+i.ToString()+"_"+"gunFireRate", levelModel.gunFireRate);
			PlayerPrefs.SetInt("Level_"+i.ToString()+"_"+"gunRotationSpeed", levelModel.gunRotationSpeed);
			PlayerPrefs.SetInt("Level_"+i.ToString()+"_"+"gunVelocity", levelModel.gunVelocity);
			PlayerPrefs.SetInt("Level_"+i.ToString()+"_"+"gunAmmo", levelModel.gunAmmo);
		}
	}
}

/// <summary>
/// ProgressVO object stores information about score for gun upgrade
/// </summary>
[Serializable]
public class ProgressVO
{
	/// <summary>
	/// One snapshot of score and gun upgrades for a level, filled by Model.writeLevelData and read
	/// back by readLevelData.
	/// </summary>
	[XmlAttribute]
	public int score;
	[XmlAttribute]
	public int updatePoints;
	[XmlAttribute]
	public int gunFireRate;
	[XmlAttribute]
	public int gunRotationSpeed;
	[XmlAttribute]
	public int gunVelocity;
	[XmlAttribute]
	public int gunAmmo;

	/// <summary>
	/// XmlSerializer needs a public parameterless constructor to rebuild entries when the progress
	/// list is loaded.
	/// </summary>
	public ProgressVO( )
	{
	}
	
	//reset current and global score
	public virtual void reset()
	{
			// Zeroes the existing object in place, whereas Model.reset swaps in new ProgressVO
			// objects.
			score = 0;
			updatePoints = 0;
			gunFireRate = 0;
			gunRotationSpeed = 0;
			gunVelocity = 0;
			gunAmmo = 0;
	}
}
