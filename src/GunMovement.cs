/*
 * Controls the player's gun. Its aim is stored as the play position of the "GunAlive" animation,
 * so normalized time 0 to 1 stands for 0 to 180 degrees. Each Update reloads rotation speed and
 * reload time from the model's upgrades, checks for loss and for a timed win, and steers the aim:
 * held-key flags on touch platforms, the mouse on other platforms. It then spawns a projectile and
 * smoke when firing is allowed. The animator speed is held at zero during play, so only the Play
 * calls move the aim. Another script calls destroyed() to start the loss; both endings play their
 * sounds and animation and load another scene once the clip length has passed since st.
 */
using UnityEngine;

[System.Serializable]
public class GunMovement : MonoBehaviour
{
    /// <summary>
    /// Replaced in every Update by the model's fire-rate formula; the constructor value only
    /// applies until the first Update.
    /// </summary>
    public double reloadTime;
    public Transform ammonPrefab;
    public Transform smokePrefab;

    public TouchController touchController;

    public GameObject aim;

    private Model model;
    private float angle;

    private bool _shootFlag;

    private bool _destroyed;
    private bool _lvlCompleted;

    private Animator _animator;

    private bool atacked;
    private bool planted;
    private bool gunDestroyed;
    /// <summary>
    /// Time of the last shot, set to the start time at first; a new shot needs reloadTime seconds
    /// since then.
    /// </summary>
    private double _startTime;

    private AudioManager audioManager;

    /// <summary>
    /// Time at which the loss or win sequence began; scene changes wait a clip length after it.
    /// </summary>
    private float st;
    private int cnt;

    private UnityScript.Lang.Array clips;

    private bool lostGame;

    private bool _startDestroying;

    public GunMovement()
    {
        this.reloadTime = 0.3f;
        clips = new UnityScript.Lang.Array();
    }

    /// <summary>
    /// Held-input flags, set on a key press and cleared on its release, so holding a key keeps
    /// acting in every frame.
    /// </summary>
    private bool left;
    private bool right;
    private bool fire;
    private bool up;

    public virtual void Start()
    {
        this.audioManager = ((AudioManager)GameObject.Find("AudioManager").GetComponent(typeof(AudioManager)));
        // The aim object's renderer is switched off, but its position is still updated on
        // non-touch platforms.
        aim.renderer.enabled = false;
        this._startTime = Time.time;
        this.model = Model.getInstance();
        this._animator = (Animator)this.transform.root.GetComponent(typeof(Animator));
        

    }

    /// <summary>
    /// Moves the touch controls, plays the loss sounds, and only switches to the destroyed state
    /// once isGunDestroyedSound reports true. Until then _destroyed stays false, and Update calls
    /// this method again in every frame while lostGame is set.
    /// </summary>
    private void PlayLooseSounds()
    {
        removControllers();

        audioManager.playLooseSounds();
        if (audioManager.isGunDestroyedSound())
        {
            audioManager.playLooseMusic();
            this.st = (float)Time.time;
            this._animator.CrossFade("GunDestroyed", 0);
            Model.gameMessage = "You lost";
            this._destroyed = true;
            // Speed 1 lets the destroyed animation run, because Update sets the speed to zero only
            // while neither _destroyed nor _lvlCompleted is set.
            this._animator.speed = 1;
        }
    }

    public virtual void destroyed()
    {
        // The guard makes a loss start only once, and never after a win.
        if (!lostGame && !_destroyed && !_lvlCompleted)
        {
            this.lostGame = true;
            Constants.showLost = true;
            PlayLooseSounds();
            
        }
    }

    private void removControllers()
    {
        // The Move stick is shifted 2 units left and the Fire zone 2 units right, each time this
        // is called.
        Rect r = touchController.GetStick("Move").GetRect();
        r.x = r.x - 2;
        touchController.GetStick("Move").SetRect(r);

        r = touchController.GetZone("Fire").GetRect();
        r.x = r.x + 2;
        touchController.GetZone("Fire").SetRect(r);

    }

    /// <summary>
    /// Runs in every frame after a win: it steps the aim one rotation step toward the middle (0.5),
    /// and once it is within a step it cross-fades to GunVictory. For example, at 0.30 with a step
    /// of 0.01 it plays at 0.31; at 0.495 neither branch applies and the victory state starts.
    /// </summary>
    private void rotateToVinState()
    {
        removControllers();
        float deffrency = model.rotationSpeedDefault + model.rotationSpeedCoof * model.gunRotationSpeed;

        if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime + deffrency < 0.5f)
        { 

            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("GunVictory"))
            {
                _animator.Play("GunAlive", 0, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime + deffrency);
                return;
            }
        }
        if(_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - deffrency > 0.5f)
        {
            if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("GunVictory"))
            {
                _animator.Play("GunAlive", 0, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - deffrency);
                return;
            }
        }
        if (!_animator.GetCurrentAnimatorStateInfo(0).IsName("GunVictory"))
        {
            _animator.speed = 1;
            _animator.CrossFade("GunVictory", 0);
        }
    }

    public virtual void Update()
    {
        if(lostGame && !_destroyed)
            PlayLooseSounds();
        // Freezing the animator keeps the aim wherever the last Play call put it.
        if (!_destroyed && !_lvlCompleted)
            _animator.speed = 0;

        Vector3 ammonPos = new Vector3();
        float angleChanger = 0.0037037036f;

        this.model = Model.getInstance();
        // Upgrades widen the rotation step and shorten the reload: with fireRateDefault 0.5,
        // fireRateCoof 0.05 and gunFireRate 2, reloadTime is 0.4.
        angleChanger = model.rotationSpeedDefault + model.rotationSpeedCoof * model.gunRotationSpeed;
        reloadTime = model.fireRateDefault - model.fireRateCoof * model.gunFireRate;

        if (_destroyed)
        {
            Constants.showLost = true;
        }

        // After a loss, the game goes to PlayMenu once the loss music clip length has passed since
        // st.
        if((this._destroyed && (Time.time - this.st >= (this.audioManager.getCurrentMusicClipLength() - 0.001f))) || (_animator.GetCurrentAnimatorStateInfo(0).IsName("GunDestroyed") && !(Time.time - this.st < (this.audioManager.getCurrentMusicClipLength() - 0.001f))))
        {
            AdmobAd.Instance().ShowInterstitialAd();
            Application.LoadLevel("PlayMenu");
        }

        if (this._lvlCompleted)
        {
            rotateToVinState();
        }
        
        // After a win, the game waits for the victory clip length since st. At level index 20, the
        // first completion writes the data for index 21 and loads GameCompletedScene; every other
        // win goes to PlayMenu.
        if ((this._lvlCompleted && (Time.time - this.st >= (this.audioManager.getCurrentClipLength() - 0.001f))) || (_animator.GetCurrentAnimatorStateInfo(0).IsName("GunVictory") && !(Time.time - this.st < (this.audioManager.getCurrentClipLength() - 0.001f))))
        {
            if ((this.model.currentLvlIndex == 20) && (!this.model.completeGame))
            {
                this.model.completeGame = true;
                // progress must hold an entry at index currentLvlIndex + 1.
                Model.writeLevelData(this.model.progress[this.model.currentLvlIndex + 1]);
                AdmobAd.Instance().ShowInterstitialAd();
                Application.LoadLevel("GameCompletedScene");
            }
            else
            {
                AdmobAd.Instance().ShowInterstitialAd();
                Application.LoadLevel("PlayMenu");
            }
                

            // The increment still runs in this frame after the LoadLevel call; the index never
            // goes past 21.
            if (model.currentLvlIndex < 21)
                    this.model.currentLvlIndex = this.model.currentLvlIndex + 1;
        }

        // The level is won when lvlTime has passed since the start time that Gui stored, as long
        // as the game is not lost or already over.
        if(!lostGame && !_lvlCompleted && !_destroyed && ((Time.time - this.model.lvlStartTime) >= this.model.lvlTime))
        {
            this.st = (float)Time.time;
            this._lvlCompleted = true;
            Constants.showWon = true;
            

            Model.gameMessage = "You won";

            this.audioManager.playVictorySound();
			Model.writeLevelData(this.model.progress[this.model.currentLvlIndex+1]);
            // Only raises the unlocked index, so replaying an earlier level never lowers it;
            // winning index 4 with a maximum of 3 sets it to 5.
            if ((this.model.currentLvlIndex + 1) > this.model.maxCompletedLvlIndex)
				this.model.maxCompletedLvlIndex = this.model.currentLvlIndex + 1;
            this.model.SaveWeb();
       }

        if (CFInput.GetKeyDown(KeyCode.L))
        {
            left = true;
            Constants._shownTutorialRotate = true;
        }
        if (CFInput.GetKeyUp(KeyCode.L))
        {
            left = false;
        }

        if (CFInput.GetKeyDown(KeyCode.R))
        {
            right = true;
            Constants._shownTutorialRotate = true;
        }
        if (CFInput.GetKeyUp(KeyCode.R))
        {
            right = false;
        }

        if (CFInput.GetKeyDown(KeyCode.U))
            up = true;
        if (CFInput.GetKeyUp(KeyCode.U))
            up = false;

        // Steering only happens during play. Touch platforms use the held L and R flags and the A
        // key; all other platforms use the mouse.
        if (!_destroyed && !_lvlCompleted)
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer) || (Application.platform == RuntimePlatform.WP8Player))
        {
            // L turns toward 180 degrees and stops below 0.99, R turns toward 0 and stops above 0;
            // when both are held, L wins.
            if (left && (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime + angleChanger < 0.99f))
            {
                _animator.Play("GunAlive", 0, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime + angleChanger);
            }
            else if (right && (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - angleChanger > 0))
            {
                _animator.Play("GunAlive", 0, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - angleChanger);
            }

            if (CFInput.GetKeyDown(KeyCode.A))
            {
                fire = true;
                Constants._shownTutorialFire = true;
            }
            if (CFInput.GetKeyUp(KeyCode.A))
                fire = false;
        }
        else
        { 
            Vector2 _aimPosition = new Vector2();

            float angle = 0.0f;
            // The pivot is one third of the sprite height above the transform, converted to screen
            // space for comparison with the mouse.
            Vector3 gun_screenPos = Camera.main.WorldToScreenPoint(new Vector3(this.transform.position.x, this.transform.position.y + this.renderer.bounds.size.y / 3, 0f));

            _aimPosition.x = Input.mousePosition.x - gun_screenPos.x;
            _aimPosition.y = Input.mousePosition.y - gun_screenPos.y;

            // Atan2 gives -180 to 180 degrees; above the pivot the target play position is
            // angle/180, so 90 degrees means 0.5, and the aim moves one step toward it only if at
            // least a step away.
            angle = Mathf.Atan2(_aimPosition.y, _aimPosition.x) * Mathf.Rad2Deg;

            if (angle > 0)
            {
                if ((angle / 180 >= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime + angleChanger) && (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime + angleChanger < 1))
                {
                    _animator.Play("GunAlive", 0, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime + angleChanger);
                }
                else if ((angle / 180 <= _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - angleChanger) && (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - angleChanger > 0))
                {
                    _animator.Play("GunAlive", 0, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - angleChanger);
                }
            }
            else
            {
                // Below the pivot, the aim turns fully left (toward 1) when the mouse is left of
                // straight down, and toward 0 otherwise.
                if ((angle < -90) && (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime + angleChanger < 1))
                {
                    _animator.Play("GunAlive", 0, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime + angleChanger);
                }
                else if ((angle > -90) && (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime - angleChanger > 0))
                {
                    _animator.Play("GunAlive", 0, _animator.GetCurrentAnimatorStateInfo(0).normalizedTime - angleChanger);
                }
            }

            if (Input.GetMouseButtonDown(0))
                fire = true;
            if (Input.GetMouseButtonUp(0))
                fire = false;

            // Generate new position for aim icon
            Vector3 worldMousePos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            float angleNormalized = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime * 180;
            Vector3 aimPosition = new Vector3();
            aimPosition.x = worldMousePos.x - this.transform.position.x;
            aimPosition.y = worldMousePos.y - this.transform.position.y - this.renderer.bounds.size.y / 3;

            // The aim object keeps the mouse's distance from the pivot but lies along the gun's
            // current angle, marking where the barrel points.
            float aimX = (this.transform.position.x + aimPosition.magnitude * Mathf.Cos(angleNormalized * Mathf.Deg2Rad));
            Vector3 aimWorldPos = aim.transform.position;
            aimWorldPos.x = aimX;
            aim.transform.position = aimWorldPos;
            float aimY = (this.transform.position.y + this.renderer.bounds.size.y / 3 + aimPosition.magnitude * Mathf.Sin(angleNormalized * Mathf.Deg2Rad));
            aimWorldPos = aim.transform.position;
            aimWorldPos.y = aimY;
            aim.transform.position = aimWorldPos;

        }

        //Shooting
        if (fire && (Time.time - _startTime >= reloadTime) && !_destroyed && !_lvlCompleted && (Model.ammoInTheAir < (model.ammoDefault + model.ammoCoof*model.gunAmmo)))
        {

            _shootFlag = false;
            float angle = 0.0f;

            if (model.vibration)
                audioManager.playShootSound();

            Model.ammoInTheAir += 1;

            angle = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime * 180;

            // The play position is clamped to 0 to 180 degrees, and the animator is reset to the
            // matching end.
            if (angle < 0)
            {
                angle = 0;
                _animator.Play("GunAlive", 0, 0);
            }
            if (angle > 180)
            {
                angle = 180;
                _animator.Play("GunAlive", 0, 1);
            }

           // The projectile starts two thirds of the sprite height from the pivot along the barrel
           // and the smoke at half the height; with height 3 and angle 90 they are 2 and 1.5 above
           // the pivot.
           ammonPos.x = this.transform.position.x + this.renderer.bounds.size.y / 3 * 2 * Mathf.Cos(angle * Mathf.Deg2Rad);
            ammonPos.y = this.transform.position.y + this.renderer.bounds.size.y / 3 + this.renderer.bounds.size.y / 3 * 2 * Mathf.Sin(angle * Mathf.Deg2Rad);

            Vector2 smokePos = new Vector2(this.transform.position.x + this.renderer.bounds.size.y / 3 * 1.5f * Mathf.Cos(angle * Mathf.Deg2Rad), this.transform.position.y + this.renderer.bounds.size.y / 3 + this.renderer.bounds.size.y / 3 * 1.5f * Mathf.Sin(angle * Mathf.Deg2Rad));
           
            // Each shot costs 2 points, and the score never drops below zero.
            model.score = model.score - 2;
            if (model.score < 0)
                model.score = 0;

            this._startTime = Time.time;
            // Both spawns are rotated about z by the barrel angle so that they face along it.
            Quaternion ammonRotation = Quaternion.AngleAxis(angle, Vector3.forward);

            Transform smImp = (Transform)Instantiate(smokePrefab, smokePos, ammonRotation);
            Transform ammoImp = (Transform)Instantiate(ammonPrefab, ammonPos, ammonRotation);

        }
    }
}
