/*
 * Drives the player's car as a CharacterController: each frame UpdateCar turns keyboard axes and
 * VirtualButtons, or the VirtualMove stick, into a speed and heading, converts them into a
 * velocity and moves the controller. Trigger and collision callbacks change speed, lives and the
 * shared GameVar state. Game flow is held in GameVar: driving logic runs only while GameVar.canGO
 * is true and gameStatus is empty, and a win or loss switches UpdateCar to its coast-down,
 * screenshot and game-over branches. Losing the last life, touching a Cop, running out of fuel or
 * falling off the track each end the run with a loseReason, and Start resets lives, the heading
 * and GameVar before the first frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Static, so its value outlives a scene reload; Start puts it back to 3. A negative value
	/// means the car has already been destroyed, which stops every damage path from firing again.
	/// </summary>
	public static int lives = 3;
    /// <summary>
    /// Forward speed in units per second along the heading; it goes negative after bouncing off a
    /// wall, which drives the car backwards.
    /// </summary>
    private float speed;
    /// <summary>
    /// Extra top speed added to speedMax during a turbo and while it fades out afterwards.
    /// </summary>
    private float turboSpeed;
    /// <summary>
    /// Seconds of turbo left; 0 means no turbo, the only state in which a Turbo pickup is accepted.
    /// </summary>
    private float turboTime;

    /// <summary>
    /// Degrees added to ang every frame in keyboard mode, ramped toward plus or minus steeringMax
    /// and decayed when no turn is held.
    /// </summary>
    private float steering;

    /// <summary>
    /// Applied as a per-frame multiplier, so the slowdown depends on frame rate: at 60 fps speed
    /// keeps 0.95^60, about 5%, after one second.
    /// </summary>
    private float groundFriction = 0.95f;
    private float speedMax = 8.5f;
    private float turboSpeedMax = 5.0f;

    public float jumpSpeed = 8.0f;

    public GameObject turbo;
    public GameObject crash;

    public GameObject dummyLeft;
    public GameObject dummyRight;

    public GameObject playerObject3D;

    public GameObject endGame;

    public GameObject characterBlow;
    public GameObject characterDrive;

    public GameObject pow;

    public GameObject levelFailed;
    public GameObject outOfFuel;

    public GameObject chat;
    public Sprite[]   chatList;
    public bool       initChat;
    public int        initChatID;

    private bool      isChatShowing;

    public Animator livesAnimator;
    public GameObject bulletHit;

    public GameObject CanvasLives;

    private float gravity = 8.0f;

    private float steeringMax = 5.0f;
    private float steeringAcel = 6.0f;

    /// <summary>
    /// ang is the heading in degrees that sets the car's rotation. In keyboard mode auxAng is a
    /// smoothed heading used for movement, but in VirtualMove mode RotationVirtualMove reuses it as
    /// the per-frame turn step.
    /// </summary>
    private float ang;
    private float auxAng;

    private Vector3 moveDirection = Vector3.zero;

    /// <summary>
    /// Seconds since the last life was lost; a hit costs a life only when this is at least 1,
    /// giving one second of invulnerability. Starting at 1 lets the first hit count.
    /// </summary>
    private float livesContAux = 1;

    /// <summary>
    /// Signed fraction of the highest reachable speed (speedMax + turboSpeedMax), written every
    /// driving frame.
    /// </summary>
    public static float spPercent;

    /// <summary>
    /// Countdown until the next pair of turbo effects is spawned.
    /// </summary>
    private float turboCreate;

    private float turboCreateDelay = 0.1f;

    /// <summary>
    /// Set once the car drops below y 0.1 while airborne; it disables steering in VirtualMove mode
    /// and blocks the out-of-fuel loss.
    /// </summary>
    private bool isFalling;

    /// <summary>
    /// Seconds the chat bubble stays visible; ShowChat sets it to 1.5.
    /// </summary>
    private float chatTime = 1.5f;

    public AudioSource sfxCaida;
    public AudioSource sfxMotor;
    public AudioSource sfxDerrape;
    public AudioSource sfxTurbo;

    public AudioSource sfxLevelFailed;
    public AudioSource sfxDamage;

    public AudioSource sfxChat;

    /// <summary>
    /// Which skid sound is playing: 0 none, 1 and 2 for the two directions. Checking it before Play
    /// keeps the sound from restarting every frame of a long turn.
    /// </summary>
    private int sfxDerrapeFlag;

    private float percentSpeed;

    private float rotationDriftMax = 10f;

    /// <summary>
    /// Seconds a turn has been held in each direction; the skid starts after 0.5.
    /// </summary>
    private float contTurnLeft;
    private float contTurnRight;
    private float rotationDrift;
    private float rotationDriftSpeed = 1f;

    private bool fuelAlert;

    private CharacterController controller;

    /// <summary>
    /// 0 until the car is destroyed, 1 while chat 1 is armed, 2 once it has been shown.
    /// </summary>
    private int deadHeadChat;

    private bool  isJumping;

    /// <summary>
    /// Random delay in seconds before GameVar.TakeShot is called after a loss; dropping below zero
    /// calls it once and resets it to 0.
    /// </summary>
    public float takeShotTime;
    public bool  isShotTaked;

    /// <summary>
    /// Keeps the design top speed, since VirtualMove mode overwrites speedMax every frame with a
    /// scaled copy.
    /// </summary>
    private float speedMaxTemp;

	// Use this for initialization
	void Start ()
	{
		lives               = 3;
        speedMaxTemp        = speedMax;

        // Seeds both heading values and the stick's angle from the rotation placed in the scene,
        // so the car starts driving the way it faces.
        VirtualMove.SetAngulo( ang = auxAng = transform.eulerAngles.y );

        GameVar.Reset();

        // Friction, steering steps and heading catch-up are applied per frame, so this cap fixes
        // how they feel.
        Application.targetFrameRate = 60;

        controller = GetComponent<CharacterController>();

        GameVar.CheckSFXVol( sfxMotor );
        sfxMotor.Play();

        // Clears the static input and speed readout left from a previous run.
        VirtualButtons.HORIZONTAL = 0;
        spPercent                 = 0;
	}

    void OnTriggerEnter( Collider collider )
    {
        if( collider.gameObject.tag == "Turbo" )
        {
            // A Turbo pickup is ignored while a turbo is running, so it cannot extend the 2
            // seconds; a TurboJump, when not already jumping, restarts it.
            if( turboTime == 0 )
            {
                GameVar.CheckSFXVol( sfxTurbo );
                sfxTurbo.Play();

                turboTime  = 2;
                turboSpeed = turboSpeedMax;
            }
        }
        else if( collider.gameObject.tag == "TurboJump" )
        {
            if( !isJumping )
            {
                GameVar.CheckSFXVol( sfxTurbo );
                sfxTurbo.Play();

                turboTime  = 2;
                turboSpeed = turboSpeedMax;

                isJumping = true;
                // With jumpSpeed 8 and gravity 8 per second squared, the car rises for about 1 s
                // and peaks about 4 units up.
                moveDirection.y = jumpSpeed;

                // Only the model's pitch changes; the driving heading stays the same.
                Vector3 modelAngles = playerObject3D.transform.localEulerAngles;

                modelAngles.x = -45;

                playerObject3D.transform.localEulerAngles = modelAngles;
            }
        }
        else if( collider.gameObject.tag == "Finish" )
		{
			// levelFuel is set to exactly 0 when fuel runs out, so reaching the finish after that
			// is not a win.
			if( GameVar.levelFuel != 0 )
			{
	            endGame.SetActive( true );
	            CtrlEndGame endGameCtrl = (CtrlEndGame)endGame.GetComponent( typeof(CtrlEndGame ) );
	            endGameCtrl.ShowLevelClear();
	            GameVar.gameStatus = GameVar.WINGAME;
			}
        }

        else if( collider.gameObject.tag == "Cop" && lives >= 0 )
        {
        	// A Cop destroys the car whatever lives remain; lives becomes negative, so the lives
        	// >= 0 test keeps later Cop contacts from repeating this.
        	lives = -1;

            livesAnimator.SetBool( "shouldHide",false );

            // Same wreck sequence as the last-life paths in ApplyDamage and
            // OnControllerColliderHit: crash effect at ground level, pow at height 2, then the
            // driving model is swapped for characterBlow.
            Instantiate( crash,
                        new Vector3( transform.position.x,
                                     0,
                                     transform.position.z ),
                        Quaternion.identity ) ;

            Instantiate( pow,
                        new Vector3( transform.position.x,
                                     2,
                                     transform.position.z ),
                        Quaternion.identity ) ;

            lives--;

            // Clearing canGO stops input handling, and UpdateCar then takes its LOSEGAME branch.
            GameVar.canGO       = false;
            GameVar.gameStatus  = GameVar.LOSEGAME;

            Quaternion rot = characterDrive.transform.rotation;
            Vector3    pos = characterDrive.transform.position;

            pos.y = 2;

            characterDrive.SetActive( false );

            // The blown-up model takes the driver's rotation and position raised to y 2, and
            // LivesCtrl is pointed at it instead of the player.
            GameObject obj = Instantiate( characterBlow, pos, rot ) as GameObject;

            LivesCtrl livesCtrl = (LivesCtrl)CanvasLives.GetComponent( typeof(LivesCtrl ) );
            livesCtrl.player = obj;

            // Arms chat 1, which UpdateCar shows when timeToGameOver drops below 1.
            deadHeadChat = 1;

            GameVar.CheckSFXVol( sfxCaida );
            sfxCaida.Play();

            GameVar.loseReason = GameVar.LOSE_COP;

            // Random delay before GameVar.TakeShot is called from the LOSEGAME branch in UpdateCar.
            takeShotTime = UnityEngine.Random.Range( 0.1f, 2.5f );
        }
    }

    /// <summary>
    /// Public hit entry point that spawns bulletHit. With no lives left it destroys the car;
    /// otherwise it removes a life only outside the one-second invulnerability window, and every
    /// call cuts speed by 20%.
    /// </summary>
    public void ApplyDamage()
    {
        if( isChatShowing )
        {
            HideChat();
        }

        // lives == 0 means an earlier hit used the last life, so this hit ends the run with
        // LOSE_CRASH.
        if( lives == 0 )
        {
            GameVar.CheckSFXVol( sfxDamage );
            sfxDamage.Play();

            Instantiate( bulletHit, new Vector3( transform.position.x, 0, transform.position.z ), Quaternion.identity ) ;

            livesAnimator.SetBool( "shouldHide",false );

            Instantiate( crash,
                        new Vector3( transform.position.x,
                                     0,
                                     transform.position.z ),
                        Quaternion.identity ) ;

            Instantiate( pow,
                        new Vector3( transform.position.x,
                                     2,
                                     transform.position.z ),
                        Quaternion.identity ) ;

            lives--;

            GameVar.canGO       = false;
            GameVar.gameStatus  = GameVar.LOSEGAME;

            Quaternion rot = characterDrive.transform.rotation;
            Vector3    pos = characterDrive.transform.position;

            pos.y = 2;

            characterDrive.SetActive( false );

            GameObject obj = Instantiate( characterBlow, pos, rot ) as GameObject;

            LivesCtrl livesCtrl = (LivesCtrl)CanvasLives.GetComponent( typeof(LivesCtrl ) );
            livesCtrl.player = obj;

            deadHeadChat = 1;

            GameVar.CheckSFXVol( sfxCaida );
            sfxCaida.Play();

            GameVar.loseReason = GameVar.LOSE_CRASH;

            takeShotTime = UnityEngine.Random.Range( 0.1f, 2.5f );
        }
        else if( lives >= 1 )
        {
            if( livesContAux >= 1 )
            {
                GameVar.CheckSFXVol( sfxDamage );
                sfxDamage.Play();

                Instantiate( bulletHit, new Vector3( transform.position.x, 0, transform.position.z ), Quaternion.identity ) ;

                livesAnimator.SetBool( "shouldHide",false );

                lives--;

                // Keeps the count passed to the animator from going below 0.
                if( lives < 0 )
                {
                    lives = 0;
                }

                livesAnimator.SetInteger( "live", lives );

                // Restarts the invulnerability timer.
                livesContAux = 0;
            }

            // Applies even during invulnerability: a speed of 8 becomes 6.4.
            speed = speed * 0.8f;
        }
    }

    /// <summary>
    /// Called by the CharacterController for anything touched while moving; Floor and CopHead
    /// contacts are ignored, and every other surface counts as a crash.
    /// </summary>
    void OnControllerColliderHit( ControllerColliderHit hit )	
    {
        if( ( hit.gameObject.tag != "Floor" )
            && ( hit.gameObject.tag != "CopHead" ) )
        {
            if( isChatShowing )
            {
                HideChat();
            }

            // Same destroy sequence as ApplyDamage, without the bulletHit effect and damage sound.
            if( lives == 0 )
            {
                livesAnimator.SetBool( "shouldHide",false );

                Instantiate( crash,
                            new Vector3( transform.position.x,
                                         0,
                                         transform.position.z ),
                            Quaternion.identity ) ;

                Instantiate( pow,
                            new Vector3( transform.position.x,
                                         2,
                                         transform.position.z ),
                            Quaternion.identity ) ;

                lives--;

                GameVar.canGO       = false;
                GameVar.gameStatus  = GameVar.LOSEGAME;

                Quaternion rot = characterDrive.transform.rotation;
                Vector3    pos = characterDrive.transform.position;

                pos.y = 2;

                characterDrive.SetActive( false );

                GameObject obj = Instantiate( characterBlow, pos, rot ) as GameObject;

                LivesCtrl livesCtrl = (LivesCtrl)CanvasLives.GetComponent( typeof(LivesCtrl ) );
                livesCtrl.player = obj;

                deadHeadChat = 1;

                GameVar.CheckSFXVol( sfxCaida );
                sfxCaida.Play();

                GameVar.loseReason = GameVar.LOSE_CRASH;

                takeShotTime = UnityEngine.Random.Range( 0.1f, 2.5f );
            }
            else if( lives >= 1 )
            {
                if( livesContAux >= 1 )
                {
                    livesAnimator.SetBool( "shouldHide",false );

                    lives--;

                    if( lives < 0 )
                    {
                        lives = 0;
                    }

                    livesAnimator.SetInteger( "live", lives );

                    livesContAux = 0;

                    Instantiate( crash,
                                new Vector3( transform.position.x,
                                             0,
                                             transform.position.z ),
                                Quaternion.identity ) ;
                }

                // Sets the car driving backwards at 6 units per second on every contact, so it
                // bounces off the obstacle even while invulnerable.
                speed = -6;
            }
        }
    }

    /// <summary>
    /// Hides the bubble and stops ChatController's countdown.
    /// </summary>
    private void HideChat()
    {
        chatTime = 0;
        chat.SetActive( false );
        isChatShowing = false;
    }

    private void ShowChat( int id )
    {
        GameVar.CheckSFXVol( sfxChat );
        sfxChat.Play();

        isChatShowing = true;
        chat.SetActive( true );
        chatTime = 1.5f;

        Image img = chat.GetComponent<Image>();
        // id indexes chatList: FuelController shows 0 as the low-fuel alert and UpdateCar shows 1
        // after the car is destroyed.
        img.sprite = chatList[ id ];
    }

    void ChatController()
    {
        // initChat is a public flag; setting it shows initChatID once, then it clears itself.
        if( initChat )
        {
            initChat = false;

            ShowChat( initChatID );
        }

        if( isChatShowing )
        {
            chatTime -= Time.deltaTime;

            if( chatTime < 0 )
            {
                HideChat();
            }
        }
    }

    void FuelController()
    {
        // Fuel drains one unit per second of driving, since this only runs while canGO is set and
        // the status is empty.
        GameVar.levelFuel -= Time.deltaTime;

        // A car already falling keeps its LOSE_FALL outcome. Otherwise fuel below zero ends the
        // run, and clamping to exactly 0 is what later levelFuel != 0 tests rely on.
        if( GameVar.levelFuel < 0 && !isFalling )
        {
            takeShotTime        = UnityEngine.Random.Range( 0.1f, 1 );
            GameVar.loseReason  = GameVar.LOSE_FUEL;

            GameVar.levelFuel = 0;

            GameVar.canGO       = false;

            GameVar.gameStatus  = GameVar.LOSEGAME;

            outOfFuel.SetActive( true );
        }

        // Shows the low-fuel chat once when fuel drops under 5; fuelAlert re-arms only when fuel
        // rises above 6, so a value hovering near 5 does not repeat it.
        if( GameVar.levelFuel < 5 && !fuelAlert && ( GameVar.gameStatus == "" ) )
        {
            fuelAlert = true;

            ShowChat( 0 );
        }

        if( fuelAlert && GameVar.levelFuel > 6 )
        {
            fuelAlert = false;
        }
    }

	// Update is called once per frame
	void UpdateCar ()
    {
        // On levels 7 and 21 the level is also cleared by collecting levelCoinMax coins for the
        // level, as long as the run is still going and fuel has not run out.
        if( GameVar.currentLevel == 7 || GameVar.currentLevel == 21 )
        {
            if( ( GameVar.gameStatus == "" ) &&
                ( GameVar.levelCoin >= GameVar.levelCoinMax[ GameVar.currentLevel ] ) &&
                ( GameVar.levelFuel != 0 )
              )
            {
                CtrlEndGame endGameCtrl = (CtrlEndGame)endGame.GetComponent( typeof(CtrlEndGame ) );
                endGameCtrl.ShowLevelClear();

                endGame.SetActive( true );

                GameVar.gameStatus = GameVar.WINGAME;
            }
        }

        // Keeps counting even while paused or after a loss.
        livesContAux += Time.deltaTime;

        // The absolute fraction of top reachable speed sets engine pitch: speed 6.75 gives
        // 6.75*100/13.5/100 = 0.5 and pitch 0.9, and reversing at -6 gives about 0.44 and pitch
        // 0.84.
        percentSpeed = Mathf.Abs( ( speed * 100 ) / ( speedMax + turboSpeedMax ) ) / 100;
        sfxMotor.pitch = percentSpeed + 0.4f;

        if( !GameVar.isPaused )
        {
            // Applies the velocity computed on the previous frame; it also runs after a win or
            // loss, so the car coasts while speed decays.
            controller.Move( moveDirection * Time.deltaTime );

            if( GameVar.canGO && GameVar.gameStatus == "" )
            {
                ChatController();

                FuelController();

                if( GameVar.isVirtualMove )
                {
                    // The stick's distance scales top speed: a distance of 0.5 gives speedMax
                    // 4.25.
                    speedMax = speedMaxTemp * VirtualMove.distance;

                    // Any stick offset accelerates; a centred stick lets friction slow the car
                    // until it is under 1, then stops it.
                    if( VirtualMove.GetPosY() != 0 || VirtualMove.GetPosX() != 0 )
                    {
                        if( speed < ( speedMax + turboSpeed ) )
                        {
                            if( controller.isGrounded )
                            {
                                // 8 units per second squared, only while grounded: from rest to
                                // 8.5 takes about 1.06 s.
                                speed += 8 * Time.deltaTime;

                                if( speed > ( speedMax + turboSpeed ) )
                                {
                                    speed = ( speedMax + turboSpeed );
                                }
                            }
                        }

                        // Also pulls speed down when the cap falls, such as a smaller stick
                        // distance or turboSpeed fading after a turbo.
                        if( speed > ( speedMax + turboSpeed ) )
                            speed = ( speedMax + turboSpeed );
                    }
                    else
                    {
                        if( speed > 1 )
                        {
                            speed *= groundFriction;
                        }
                        else
                        {
                            speed = 0;
                        }
                    }

                    if( !isFalling )
                    {
                        RotationVirtualMove();
                    }
                }
                else
                {
                    // Keyboard mode: the car accelerates by itself, and any vertical axis input
                    // brakes it by friction instead.
                    if( Input.GetAxis("Vertical") == 0 )
                    {
                        if( speed < ( speedMax + turboSpeed ) )
                        {
                            if( controller.isGrounded )
                            {
                                speed += 8 * Time.deltaTime;

                                if( speed > ( speedMax + turboSpeed ) )
                                {
                                    speed = ( speedMax + turboSpeed );
                                }
                            }
                        }

                        if( speed > ( speedMax + turboSpeed ) )
                            speed = ( speedMax + turboSpeed );
                    }
                    else
                    {
                        speed *= groundFriction;
                    }
                    
                    if( VirtualButtons.HORIZONTAL > 0 )
                    {
                        // Steering right first drops any leftward steering to 0, then ramps by 6
                        // per second: at 60 fps it reaches the cap of 5 after about 0.83 s, and
                        // ang then changes by 5 degrees per frame.
                        if( steering < 0 )
                        {
                            steering = 0;
                        }

                        contTurnLeft = 0;
                        contTurnRight += Time.deltaTime;

                        steering += steeringAcel * Time.deltaTime;

                        // After 0.5 s of turning, the skid sound starts once and the model rolls
                        // toward 15 degrees, closing about a sixth of the gap per frame at 60 fps.
                        if( contTurnRight > 0.5f )
                        {
                            if( sfxDerrapeFlag != 1 )
                            {
                                sfxDerrapeFlag = 1;
                                GameVar.CheckSFXVol( sfxDerrape );
                                sfxDerrape.Play();
                            }

                            float zang = Mathf.LerpAngle( playerObject3D.transform.localEulerAngles.z, 15, Time.deltaTime * 10 );
                            float x = playerObject3D.transform.localEulerAngles.x;

                            playerObject3D.transform.localEulerAngles = new Vector3( x, 0, zang );
                        }

                        if( steering > steeringMax )
                        {
                            steering = steeringMax;
                        }
                    }
                    else if( VirtualButtons.HORIZONTAL < 0 )
                    {
                        if( steering > 0 )
                        {
                            steering = 0;
                        }

                        contTurnRight = 0;
                        contTurnLeft += Time.deltaTime;

                        if( contTurnLeft > 0.5f )
                        {
                            if( sfxDerrapeFlag != 2 )
                            {
                                sfxDerrapeFlag = 2;
                                GameVar.CheckSFXVol( sfxDerrape );
                                sfxDerrape.Play();
                            }

                            float zang = Mathf.LerpAngle( playerObject3D.transform.localEulerAngles.z, -15, Time.deltaTime * 10 );
                            float x = playerObject3D.transform.localEulerAngles.x;

                            playerObject3D.transform.localEulerAngles = new Vector3( x, 0, zang );
                        }

                        steering -= steeringAcel * Time.deltaTime;

                        if( steering < -steeringMax )
                        {
                            steering = -steeringMax;
                        }
                    }
                    else if( VirtualButtons.HORIZONTAL == 0 )
                    {
                        // Releasing the turn resets the skid state, snaps the roll back to 0 and
                        // lets steering decay by 7% per frame.
                        sfxDerrapeFlag = 0;
                        contTurnRight = 0;
                        contTurnLeft = 0;

                        float x = playerObject3D.transform.localEulerAngles.x;
                        playerObject3D.transform.localEulerAngles = new Vector3( x, 0, 0 );

                        steering = steering * 0.93f;
                    }

                    // auxAng chases ang by steeringMax * speedMax / 10, 4.25 degrees per frame, so
                    // the movement direction lags the model's heading; a gap over 300 degrees
                    // closes an extra 50 per frame.
                    if( auxAng < ang )
                    {
                        if( Mathf.Abs( ang - auxAng ) > 300 )
                        {
                            auxAng += 50;
                        }

                        auxAng += steeringMax * speedMax / 10;

                        if( auxAng > ang )
                        {
                            auxAng = ang;
                        }
                    }
                    else if( auxAng > ang )
                    {
                        if( Mathf.Abs( ang - auxAng ) > 300 )
                        {
                            auxAng -= 50;
                        }

                        auxAng -= steeringMax * speedMax / 10;

                        if( auxAng < ang )
                        {
                            auxAng = ang;
                        }
                    }
                }

                // Signed, unlike percentSpeed.
                spPercent = ( speed * 100 ) / ( speedMax + turboSpeedMax ) / 100;

                TurboController();
            }
            else if( GameVar.gameStatus == GameVar.WINGAME )
            {
                // After a win the music fades at half a unit per second, so a volume of 1 is gone
                // in 2 s, then stops.
                if( GameVar.musicLoop.volume > 0 )
                {
                    GameVar.musicLoop.volume -= Time.deltaTime / 2;

                    if( GameVar.musicLoop.volume < 0 )
                    {
                        GameVar.musicLoop.volume = 0;
                        GameVar.musicLoop.Stop();
                    }
                }

                // Coasting decay of 0.945 per frame, a little stronger than normal friction.
                speed *= groundFriction - 0.005f;
                steering = 0;

                sfxMotor.Stop();
            }
            else if( GameVar.gameStatus == GameVar.LOSEGAME )
            {
                // A falling car runs its own screenshot timer in the airborne branch, so this one
                // is skipped.
                if( !isFalling )
                {
                    if( takeShotTime > 0 )
                    {
                        takeShotTime -= Time.deltaTime;

                        if( takeShotTime < 0 )
                        {
                            takeShotTime = 0;

                            GameVar.TakeShot();
                        }
                    }
                }

                speed *= groundFriction - 0.005f;
                steering = 0;

                sfxMotor.Stop();

                // Nonzero fuel means a crash or Cop loss: timeToGameOver counts down, showing chat
                // 1 just under 1 second and, once negative, the failure sound and levelFailed.
                // Prota.OnCollisionEnter sets this timer to 2.5 on each collision.
                if( GameVar.levelFuel != 0 )
                {
                    if( GameVar.timeToGameOver > 0 )
                    {
                        GameVar.timeToGameOver -= Time.deltaTime;

                        if( GameVar.timeToGameOver < 1 && deadHeadChat == 1 )
                        {
                            deadHeadChat = 2;
                            ShowChat( 1 );
                        }

                        if( GameVar.timeToGameOver < 0 )
                        {
                            GameVar.musicLoop.Stop();

                            GameVar.CheckSFXVol( sfxLevelFailed );
                            sfxLevelFailed.Play();

                            GameVar.timeToGameOver = 0;

                            levelFailed.SetActive( true );
                        }
                    }
                }
                else
				{
					// Out of fuel: the timer is clamped to 0.1 and the failure sound plays once,
					// since later frames no longer see a value above 0.1.
					if( GameVar.timeToGameOver > 0.1f )
					{
						GameVar.musicLoop.Stop();
						GameVar.timeToGameOver = 0.1f;

						GameVar.CheckSFXVol( sfxLevelFailed );
						sfxLevelFailed.Play();
					}
				}
            }

            if( !GameVar.isVirtualMove )
            {
                // Heading 0 moves along +Z and 90 along +X: auxAng 90 with speed 8 gives (8, y,
                // 0). Keyboard mode moves along the lagging auxAng, VirtualMove mode along ang.
                float dirX = Mathf.Sin( auxAng * Mathf.PI / 180 ) * speed;
                float dirZ = Mathf.Cos( auxAng * Mathf.PI / 180 ) * speed;

                moveDirection = new Vector3( dirX, moveDirection.y, dirZ );
            }
            else
            {
                float dirX = Mathf.Sin( ang * Mathf.PI / 180 ) * speed;
                float dirZ = Mathf.Cos( ang * Mathf.PI / 180 ) * speed;

                moveDirection = new Vector3( dirX, moveDirection.y, dirZ );
            }

            if ( controller.isGrounded )
            {
                    if( Input.GetButton( "Jump" ) )
                    {
                        moveDirection.y = jumpSpeed;
                    }

                    // The car's rotation follows ang only while grounded or jumping, so a fall
                    // keeps its own tumble.
                    transform.eulerAngles = new Vector3( 0, ang, 0 );

                    // A small constant downward velocity keeps the controller pressed into the
                    // floor so isGrounded stays true on the next Move.
                    moveDirection.y = -0.5398992f;

                    // Landing ends a TurboJump and levels the model's pitch.
                    if( isJumping )
                    {
                        isJumping = false;

                        Vector3 modelAngles = playerObject3D.transform.eulerAngles;

                        modelAngles.x = 0;

                        playerObject3D.transform.eulerAngles = modelAngles;
                    }
            }
            else
            {
                moveDirection.y -= gravity * Time.deltaTime;

                if( GameVar.gameStatus == "" )
                {
                    if( !isJumping )
                    {
                        if( !isFalling )
                        {
                            // Dropping below y 0.1 while airborne means the car has left the
                            // track: the fall loss starts with a shorter random screenshot delay
                            // of 0.1 to 0.8 s.
                            if( gameObject.transform.position.y < 0.1f )
                            {
                                takeShotTime = UnityEngine.Random.Range( 0.1f, 0.8f );

                                isFalling = true;

                                GameVar.loseReason = GameVar.LOSE_FALL;

                                GameVar.CheckSFXVol( sfxCaida );
                                sfxCaida.Play();
                            }
                        }

                        speed = speed * 0.97f;

                        if( isFalling )
                        {
                            // Tumbles the car forward at 180 degrees per second.
                            transform.Rotate( new Vector3( 180 * Time.deltaTime, 0, 0 ) );

                            if( takeShotTime > 0 )
                            {
                                takeShotTime -= Time.deltaTime;

                                if( takeShotTime < 0 )
                                {
                                    takeShotTime = 0;

                                    GameVar.TakeShot();
                                }
                            }
                        }

                        // Below y -18 the fall becomes LOSEGAME with timeToGameOver 0.1; the
                        // status is then no longer empty, so this branch stops running.
                        if( transform.position.y < -18 && GameVar.gameStatus == "" )
                        {
                            GameVar.gameStatus     = GameVar.LOSEGAME;
                            GameVar.timeToGameOver = 0.1f;
                        }
                    }
                    else
                    {
                        // During a TurboJump the heading is held at ang; only the model's pitch
                        // differs.
                        transform.eulerAngles = new Vector3( 0, ang, 0 );
                        
                        if( !isFalling )
                        {
                            if( gameObject.transform.position.y < 0.1f )
                            {
                                takeShotTime = UnityEngine.Random.Range( 0.1f, 0.8f );

                                isFalling = true;

                                GameVar.loseReason = GameVar.LOSE_FALL;

                                isJumping = false;

                                GameVar.CheckSFXVol( sfxCaida );
                                sfxCaida.Play();
                            }
                        }
                    }
                }
             }

             if( !GameVar.isVirtualMove )
             {
                 // Only keyboard mode integrates steering here; VirtualMove mode changes ang
                 // inside RotationVirtualMove.
                 ang += steering;
             }

             // Restores normal time after a pause, which the else branch set to 0.05.
             if( Time.timeScale == 0.05f )
             {
                 Time.timeScale = 1;
             }
        }
        else
        {
            // Pausing slows time to 5% instead of stopping it, and skips all movement.
            Time.timeScale = 0.05f;
        }
	}

    /// <summary>
    /// While turboTime is positive, spawns two turbo effects every 0.1 s at the dummyLeft and
    /// dummyRight positions a quarter unit below the car, only when grounded or jumping.
    /// </summary>
    void TurboController()
    {
        if( turboTime > 0 )
        {
            if( turboCreate <= 0 )
            {
                if( controller.isGrounded || isJumping )
                {
                    turboCreate = turboCreateDelay;

                    Instantiate(  turbo,
                                  new Vector3( dummyLeft.transform.position.x,
                                               transform.position.y - 0.25f,
                                               dummyLeft.transform.position.z ),
                                  Quaternion.identity ) ;

                    Instantiate(  turbo,
                                  new Vector3( dummyRight.transform.position.x,
                                               transform.position.y - 0.25f,
                                               dummyRight.transform.position.z ),
                                  Quaternion.identity ) ;
                }
            }
            else
            {
                turboCreate -= Time.deltaTime;
            }

            turboTime -= Time.deltaTime;

            // On expiry both timers are zeroed, which also lets a new Turbo pickup be accepted.
            if( turboTime < 0 )
            {
                turboTime = 0;
                turboCreate = 0;
            }
        }

        // After the turbo ends, turboSpeed bleeds off at 10 per second, so the extra 5 is gone in
        // 0.5 s and the speed caps pull speed back to speedMax.
        if( turboTime == 0 && turboSpeed > 0 )
        {
            turboSpeed -= Time.deltaTime * 10;

            if( turboSpeed < 0 )
            {
                turboSpeed = 0;
            }
        }
    }

    void Update()
    {
        GameVar.CheckSFXVol( sfxMotor );
        UpdateCar();
    }

    /// <summary>
    /// Turns ang toward the VirtualMove stick direction: it finds the shortest signed gap, moves
    /// ang by a fifteenth of it each frame, and beyond 40 degrees plays the skid sound and rolls
    /// the model.
    /// </summary>
    private void RotationVirtualMove()
    {
        float actualAngle = Mathf.Floor( transform.eulerAngles.y );
        float degToTarget = 0;

        if( VirtualMove.GetPosY() != 0 || VirtualMove.GetPosX() != 0 )
        {
            degToTarget = 300 - VirtualMove.GetAngulo();
        }
        else
        {
            // With the stick centred the target equals the current angle, so the gap and the turn
            // are 0.
            degToTarget = Mathf.Floor( transform.eulerAngles.y );
        }

        // Wraps the target to within 180 degrees of the current angle so the car turns the short
        // way: current 10 with target 350 becomes -10, a gap of -20.
        if( degToTarget > ( actualAngle + 180 ) )
        {
            degToTarget -= 360;
        }

        if( degToTarget < ( actualAngle - 180 ) )
        {
            degToTarget += 360;
        }

        // Here auxAng is a per-frame step, not a heading: the -20 gap gives about -1.33 degrees
        // this frame.
        auxAng = ( degToTarget - actualAngle ) / 15;

        Vector3 angPlayerObject = playerObject3D.transform.localEulerAngles;

        float cntAng = degToTarget - actualAngle;

        // Within 40 degrees, rotationDrift eases back toward 0 by 2 per frame, the skid state
        // resets and the roll returns to 0.
        if( ( cntAng <= 40 ) && ( cntAng >= -40 ) )
        {
            if( rotationDrift > 0 )
            {
                rotationDrift -= 2;

                if( rotationDrift < 0 )
                {
                    rotationDrift = 0;
                }
            }

            if( rotationDrift < 0 )
            {
                rotationDrift += 2;

                if( rotationDrift > 0 )
                {
                    rotationDrift = 0;
                }
            }
            
            sfxDerrapeFlag = 0;

            angPlayerObject.z = 0;
            playerObject3D.transform.localEulerAngles = angPlayerObject;
        }

        // A gap beyond 40 degrees grows rotationDrift by 1 per frame up to 10 and rolls the model
        // toward -15; the negative case mirrors this.
        if( cntAng > 40 )
        {
            if( rotationDrift < rotationDriftMax )
            {
                rotationDrift += rotationDriftSpeed;

                if( rotationDrift > rotationDriftMax )
                {
                    rotationDrift = rotationDriftMax;
                }
            }

            if( sfxDerrapeFlag != 2 )
            {
                sfxDerrapeFlag = 2;
                GameVar.CheckSFXVol( sfxDerrape );
                sfxDerrape.Play();
            }

            float zang = Mathf.LerpAngle( playerObject3D.transform.localEulerAngles.z, -15, Time.deltaTime * 10 );

            angPlayerObject.z = zang;

            playerObject3D.transform.localEulerAngles = angPlayerObject;
        }

        if( cntAng < -40 )
        {
            if( rotationDrift > -rotationDriftMax )
            {
                rotationDrift -= rotationDriftSpeed;

                if( rotationDrift < -rotationDriftMax )
                {
                    rotationDrift = -rotationDriftMax;
                }
            }

            if( sfxDerrapeFlag != 1 )
            {
                sfxDerrapeFlag = 1;
                GameVar.CheckSFXVol( sfxDerrape );
                sfxDerrape.Play();
            }

            float zang = Mathf.LerpAngle( playerObject3D.transform.localEulerAngles.z, 15, Time.deltaTime * 10 );

            angPlayerObject.z = zang;

            playerObject3D.transform.localEulerAngles = angPlayerObject;
        }

        ang += auxAng;
    }
}
